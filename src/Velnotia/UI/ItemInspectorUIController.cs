/*
 * Shows a panel with an item's localized name and description after a slot has been pressed for
 * waitTime seconds. Slot presses arrive through the static Slot.OnPointerDownAction event. Each
 * press cancels any pending show, and a press on an empty slot closes the panel. When shown, the
 * panel is placed beside the pressed slot, trying above, right, below and left in turn until all
 * its corners fall inside the screen.
 */
using System.Collections;
using Velnotia.Localization;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace Velnotia.UI
{
    /// <summary>
    /// Only one instance is kept: Awake stores it in the static I, and any later instance removes
    /// this component from itself.
    /// </summary>
    public class ItemInspectorUIController : AbstractUIController
    {
        private static readonly UnityLogger.ILog Log = UnityLogger.LogManager.GetLogger("ItemInspectorUIController");

        static ItemInspectorUIController()
        {
            Log.Color = Color.cyan;
        }

        #region Private Members
        /// <summary>
        /// Delay in seconds between pressing a slot and showing the panel, limited in the inspector
        /// to 0.1 to 1.
        /// </summary>
        [Range(0.1f, 1f)]
        [SerializeField]
        private float waitTime;

        [SerializeField]
        private TextMeshProUGUI _title;
        [SerializeField]
        private TextMeshProUGUI _description;
        
        private Canvas m_Canvas;
        private RectTransform m_ParentCanvasRT;
        private RectTransform _rootRT;
        /// <summary>
        /// Screen bounds are captured once in Start, so a later change in resolution is not
        /// reflected in the fit test.
        /// </summary>
        private Rect _screenRect;
        #endregion Private Members
        #region Public Members
        public static ItemInspectorUIController I;
        #endregion Public Members

        #region Unity Methods
        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }

            I = this;
        }
        private void Start()
        {
            m_Canvas = MonoSingleton<GUIController>.Instance.Canvas;
            m_ParentCanvasRT = m_Canvas.GetComponent<RectTransform>();
            _screenRect = new Rect(0, 0, Screen.width, Screen.height);
            _rootRT = Root.GetComponent<RectTransform>();

            Slot.OnPointerDownAction += OnSlotDownAction;
        }

        private void OnDestroy()
        {
            Slot.OnPointerDownAction -= OnSlotDownAction;
        }

        #endregion Unity Methods

        #region Event handlers
        /// <summary>
        /// StopAllCoroutines cancels any WaitAndShow still waiting, so only the latest press can
        /// show the panel.
        /// </summary>
        private void HandlePointerDown(RectTransform rectTransform, PointerEventData data, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                StopAllCoroutines();
                Close();
                return;
            }
            // A quick second press on an item slot replaces the pending show.
            StopAllCoroutines();
            StartCoroutine(WaitAndShow(rectTransform, data, name));
        }

        private void OnSlotDownAction(RectTransform rectTransform, PointerEventData data, SavableItem item)
        {
            if (item == null)
            {
                StopAllCoroutines();
                Close();
                return;
            }
            HandlePointerDown(rectTransform, data, item.Name);
        }

        private IEnumerator WaitAndShow(RectTransform rectTransform, PointerEventData data, string name)
        {
            yield return new WaitForSeconds(waitTime);
            Show(rectTransform, data, name);
        }
        #endregion Event handlers

        #region Public methods
        /// <summary>
        /// The layout is rebuilt before positioning so that the panel size used for the offsets
        /// matches the new title and description text.
        /// </summary>
        public void Show(RectTransform rectTransform, PointerEventData data, string itemName)
        {
            var titleDesc = LocalizerUtils.GetTitleAndDesc(itemName);
            _title.text = LocalizerUtils.GetName(itemName);
            _description.text = titleDesc.Desc;
            Open();

            var cam = data.pressEventCamera;
            LayoutRebuilder.ForceRebuildLayoutImmediate(_rootRT); 

            // The slot's position goes from world space to screen space and then to the parent
            // canvas's local space, which is the space the candidate positions use.
            var screenP = cam.WorldToScreenPoint(rectTransform.transform.position);
            Vector2 point;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_ParentCanvasRT, screenP, cam, out point))
            {
                ShowInCorrectPoint(point, rectTransform, cam);
            }

            Open();
        }
        #endregion Public methods

        #region Setting position methods
        /// <summary>
        /// Offsets are half the slot size plus half the panel size: a 100-high slot and a 300-high
        /// panel give offsY = 50 + 150 = 200. If no candidate fits, the panel stays at the last one
        /// tried, which is to the left.
        /// </summary>
        private void ShowInCorrectPoint(Vector2 slotPoint, RectTransform rectTransform, Camera cam)
        {
            var cellH = rectTransform.rect.height;
            var cellW = rectTransform.rect.width;

            LayoutRebuilder.ForceRebuildLayoutImmediate(_rootRT);
            var offsY = cellH * 0.5f + (_rootRT.rect.height * 0.5f);
            var offsX = cellW * 0.5f + (_rootRT.rect.width * 0.5f);
            
            Vector2 down = new Vector2(slotPoint.x, slotPoint.y - offsY);
            Vector2 right = new Vector2(slotPoint.x + offsX, slotPoint.y);
            Vector2 left = new Vector2(slotPoint.x - offsX, slotPoint.y);
            Vector2 up = new Vector2(slotPoint.x, slotPoint.y + offsY);
            List<Vector2> points = new List<Vector2>
            {
                up,
                right,
                down,
                left,
            };

            foreach (var point in points)
            {
                _rootRT.localPosition = point;
                
                Vector3[] worldCorners = new Vector3[4];
                _rootRT.GetWorldCorners(worldCorners);
                Vector3[] cornersScreen = new Vector3[4];
                for (int i = 0; i < worldCorners.Length; ++i)
                {
                    Vector3 worldCorner = worldCorners[i];
                    Vector3 screenCorner = cam.WorldToScreenPoint(worldCorner);
                    cornersScreen[i] = screenCorner;
                }

                // A position is accepted only when all four screen corners are inside the screen
                // rectangle.
                if(IsInScreenRect(cornersScreen))
                {
                    break;
                }
            }
        }

        private bool IsInScreenRect(Vector3[] corners)
        {
            return System.Array.TrueForAll<Vector3>(corners, (corner) => _screenRect.Contains(corner));
        }
        #endregion Setting position methods
    }
}
