/*
 * Base class for objects the player can raycast, overlap or interact with. It implements
 * IOverlappedObject with defaults taken from its own transform and game object. When enabled, the
 * outline is driven through the material's "_FirstOutlineColor" property. Awake caches the
 * material and the original outline color, then hides the outline by setting its alpha to zero.
 * Overlap shows yellow, raycast shows green, and ending either one restores the original color at
 * alpha 0. Subclasses override the virtual hooks.
 */
using UnityEngine;

namespace UltimateSurvival
{
    public class InteractableObject : MonoBehaviour, IOverlappedObject
    {
        [SerializeField] private InteractionType m_InteractionType;                     // The interaction type of the item
        [SerializeField] private bool m_EnableOutline = false;                          // If true the item will be highlighted when raycast hits it
        [SerializeField, Tooltip("If null GetComponent to this object will be used")] 
        private MeshRenderer   m_OutlineMeshRenderer;

        /// <summary>
        /// Set in Awake; CanBeOverlapped and GameObject() read it, so overriding subclasses must
        /// call base.Awake.
        /// </summary>
        protected GameObject m_GameObject;
        /// <summary>
        /// Reading .material gives the renderer's own material instance, so outline changes affect
        /// only this object.
        /// </summary>
        private Material m_RealMaterail;
        /// <summary>
        /// Original outline color; only its alpha is changed later.
        /// </summary>
        private Color m_OutlineColor;

        private static readonly Color RaycastColor = new Color(25.0f / 255.0f, 255.0f / 255.0f, 0.0f, 1.0f);
        private static readonly Color OverlapColor = new Color(1.0f, 1.0f, 0.0f, 0.75f);

        public InteractionType InteractionType { get { return m_InteractionType; } }      // Get the interaction type of the item

        protected virtual void Awake()                                                    // Serves for initialization tasks like caching
        {
            if (m_EnableOutline)
            {
                // Uses the assigned renderer, or this object's MeshRenderer when none is set.
                m_RealMaterail = (m_OutlineMeshRenderer == null ? GetComponent<MeshRenderer>() : m_OutlineMeshRenderer).material;
                m_OutlineColor = m_RealMaterail.GetColor("_FirstOutlineColor");
                UpdateColorAlpha(0.0f);
            }

            m_GameObject = gameObject;
        }

        protected virtual void Start()
        {
        }


        public virtual void OnPlayerOverlapStart()
        {
            // The whole color is replaced, alpha included; the cached original color is not
            // touched, so hiding later restores its RGB.
            UpdateColor(OverlapColor);
        }

        public virtual void OnPlayerOverlapFinish()
        {
            UpdateColorAlpha(0);
        }


        public virtual void OnRaycastStart(PlayerEventHandler player)
        {
            UpdateColor(RaycastColor);
        }

        public virtual void OnRaycastUpdate(PlayerEventHandler player)
        {
        }

        public virtual void OnRaycastEnd(PlayerEventHandler player)
        {
            UpdateColorAlpha(0.0f);
        }


        // Called when the interaction key is pressed while the player is hitting an interactable
        public virtual void OnInteract(PlayerEventHandler player, FPManager fpManager)
        {
        }

        // Called when the interaction key is down while the player is hitting an interactable
        public virtual void OnInteractHold(PlayerEventHandler player)
        {
        }


        private void UpdateColor(Color color)
        {
            if (m_EnableOutline)
            {
                // Does nothing when the outline is disabled, since no material was cached then.
                m_RealMaterail.SetColor("_FirstOutlineColor", color);
            }
        }

        private void UpdateColorAlpha(float alpha)
        {
            if (m_EnableOutline)
            {
                m_OutlineColor.a = alpha;
                m_RealMaterail.SetColor("_FirstOutlineColor", m_OutlineColor);
            }
        }



        #region IOverlappedObject
        public virtual bool CanBeOverlapped()
        {
            // False when this component is disabled or the object is inactive anywhere up its
            // hierarchy.
            return enabled && m_GameObject.activeInHierarchy;
        }

        public GameObject GameObject()
        {
            return m_GameObject;
        }

        public virtual Vector3 HitPivotPoint()
        {
            return transform.position;
        }

        public virtual bool UsePivotHeight()
        {
            return true;
        }

        public virtual Vector3 HitPivotNormal()
        {
            return transform.forward;
        }

        public virtual EntityEventHandler EntityVitals()
        {
            // Null by default, meaning the object has no vitals.
            return null;
        }

        public virtual string Name()
        {
            return null;
        }
        #endregion
    }
}
