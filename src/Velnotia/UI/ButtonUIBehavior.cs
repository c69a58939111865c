/*
 * A Unity Button that shrinks to 90% of its starting scale and shows a list of decoration objects
 * while pressed, restoring both on release. When IsSelfControl is false, pointer events leave the
 * look alone and other code must call the two decoration methods.
 */
namespace Velnotia.UI {
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;


    public class ButtonUIBehavior : Button {

        [SerializeField] protected List<GameObject> _decorations;
        protected Vector3 _initScale;
        protected Vector3 _activeScale;

        [SerializeField]
        private bool _isSelfControl = true;

        /// <summary>
        /// Pressed-scale multiplier: a start scale of (2, 2, 1) becomes (1.8, 1.8, 0.9).
        /// </summary>
        private float _scaleFactor = 0.9f;

        public bool IsSelfControl {
            get { return _isSelfControl; }
        }

        protected override void Start()
        {
            base.Start();
            // The rest scale is captured once here, so a scale set elsewhere later is replaced by
            // this value on release.
            _initScale = gameObject.transform.localScale;
            _activeScale = new Vector3(_initScale.x * _scaleFactor, _initScale.y * _scaleFactor, _initScale.z * _scaleFactor);
        }

        public override void OnPointerUp(PointerEventData eventData) {
            base.OnPointerUp(eventData);
            if (_isSelfControl)
            {
                OnPointerUpDecoration();
            }
        }
        public override void OnPointerDown (PointerEventData eventData) {
            base.OnPointerDown (eventData);
            if (_isSelfControl)
            {
                OnPointerDownDecoration();
            }
        }

        public virtual void OnPointerUpDecoration()
        {
            // A non-interactable button keeps its current scale and decorations.
            if (interactable)
            {
                gameObject.transform.localScale = _initScale;
                foreach (GameObject go in _decorations) go.SetActive(false);
            }
        }

        public virtual void OnPointerDownDecoration()
        {
            if (interactable)
            {
                gameObject.transform.localScale = _activeScale;
                foreach (GameObject go in _decorations) go.SetActive(true);
            }
        }
    }
}
