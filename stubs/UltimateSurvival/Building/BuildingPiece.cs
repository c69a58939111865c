// Stand-in for UltimateSurvival (survival framework): Building.BuildingPiece, a placeable building prefab
using UnityEngine;

namespace UltimateSurvival.Building
{
    public class BuildingPiece : MonoBehaviour
    {
        [SerializeField] private string m_Name;
        [SerializeField] private RequiredItem[] m_RequiredItems = new RequiredItem[0];

        /// <summary>Key in the BuildableDatabase.</summary>
        public string Name { get { return m_Name; } }
        public RequiredItem[] RequiredItems { get { return m_RequiredItems; } }
    }
}
