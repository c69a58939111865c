/*
 * Snapshot of what the player's interaction check found: the overlapped object, its enabled
 * InteractableObject and HitBox components if any, and a hit point and normal. Init refills an
 * existing instance with the same logic as the constructor.
 */
using UnityEngine;

namespace UltimateSurvival
{
    public class RaycastData
    {
        public RaycastData(IOverlappedObject overlapped, RaycastHit hitInfo)
        {
            InitValues(overlapped, hitInfo);
        }

        public bool ObjectIsInteractable { get; private set; }
        public bool ObjectIsHitBox { get; private set; }

        public GameObject GameObject
        {
            get
            {
                return OverlappedComponent.GameObject();
            }
        }
        public IOverlappedObject OverlappedComponent { get; private set; } // the object found under interaction check
        public InteractableObject InteractableObject { get; private set; }
        public HitBox HitBoxObject { get; private set; }
        public Vector3 HitPoint { get; private set; }
        public Vector3 HitNormal { get; private set; }

        /// <summary>
        /// True for any non-null instance.
        /// </summary>
        public static implicit operator bool(RaycastData raycastData)
        {
            return !ReferenceEquals(raycastData, null);
        }

        public void Init(IOverlappedObject overlapped, RaycastHit hitInfo)
        {
            InitValues(overlapped, hitInfo);
        }

        private void InitValues(IOverlappedObject overlapped, RaycastHit hitInfo)
        {
            OverlappedComponent = overlapped;

            // The GameObject getter reads OverlappedComponent, so that component must be assigned
            // first.
            InteractableObject =  GameObject.GetComponent<InteractableObject>();
            // A disabled component is treated as absent.
            if (InteractableObject && !InteractableObject.enabled)
                InteractableObject = null;
            ObjectIsInteractable = (InteractableObject != null);

            HitBoxObject = GameObject.GetComponent<HitBox>();
            if (HitBoxObject && !HitBoxObject.enabled)
                HitBoxObject = null;
            ObjectIsHitBox = (HitBoxObject != null);


            // Without a collider, the point and normal come from the object's pivot instead of the
            // physics hit.
            if (hitInfo.collider == null)
            {
                HitPoint = OverlappedComponent.HitPivotPoint();
                HitNormal = OverlappedComponent.HitPivotNormal();
            }
            else
            {
                HitPoint = hitInfo.point;
                HitNormal = hitInfo.normal;
            }
        }
    }
}
