// Stand-in for UltimateSurvival (survival framework): HitBox
using UnityEngine;

namespace UltimateSurvival
{
    /// <summary>The part of an entity that takes hits; RaycastData tells whether the player looks at one.</summary>
    public class HitBox : MonoBehaviour
    {
    }
}
