/*
 * Spins this object around the world up axis while the mouse drags over its collider, which
 * OnMouseDrag requires.
 */
using UltimateSurvival;
using UnityEngine;

namespace Velnotia.UI
{
    [RequireComponent(typeof(Collider))]
    public class UIElementRorator : MonoBehaviour
    {
        [SerializeField, Range(0f, 100f)]
        private float m_rotationSpeed;

        void OnMouseDrag()
        {
            // The horizontal mouse axis is negated and scaled by the speed, and the result is
            // treated as degrees and converted to radians for this RotateAround overload.
            transform.RotateAround(Vector3.up, -GameController.InputManager.GetAxis("Mouse X") * m_rotationSpeed * Mathf.Deg2Rad);
        }
    }

}
