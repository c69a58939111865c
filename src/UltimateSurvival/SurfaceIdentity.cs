/*
 * Attaches a surface texture to an object with a Collider, for surfaces that have no renderer to
 * read a texture from.
 */
using UnityEngine;

namespace UltimateSurvival
{
    [RequireComponent(typeof(Collider))]
    public class SurfaceIdentity : MonoBehaviour
    {
        [SerializeField, Tooltip("The texture for this surface (useful when there's no renderer attached to check for textures).")]
        Texture m_Texture;
        public Texture Texture { get { return m_Texture; } set { m_Texture = value; } }
    }
}
