/*
 * A button showing one required item's icon and its held/required count, with the held count in
 * red when too few are held. Pressing it shows the item inspector for that item's name, and
 * releasing closes the inspector.
 */
using System;
using Velnotia.Core;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityLogger;

namespace Velnotia.UI
{
	public class RequiredItemSlot : Button
	{
		private const string NeedMoreText = "<color=\"red\">{0}</color>/{1}";
		private const string NormalText = "{0}/{1}";
		
		private static readonly ILog Log;

		static RequiredItemSlot()
		{
			Log = LogManager.GetLogger("RequiredItemSlot");
		}
		
		public static Action<RectTransform, PointerEventData, string> OnPointerDownAction;

		[SerializeField]
		protected Image _image;
		[SerializeField]
		protected TextMeshProUGUI _text;

		protected string _name;
        private RequiredItem _requiredItem;
		private RectTransform _rectTransform;
		
		protected override void Awake()
		{
			// Cached once and passed to the inspector on every pointer down.
			_rectTransform = GetComponent<RectTransform>();
		}

		public void Init(RequiredItem reqItem, ItemData itemData, int heldCount)
		{
			_requiredItem = reqItem;
			// Only the name is kept for the pointer handler, which passes just the name to the
			// inspector.
			_name = _requiredItem.Name;
			_image.sprite = itemData.Icon;
			// With heldCount 2 and Amount 5 the text reads a red "2" then "/5". With 5 or more
			// held it is plain text.
			_text.text = string.Format(heldCount >= reqItem.Amount ? NormalText : NeedMoreText, heldCount, reqItem.Amount);
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			base.OnPointerDown(eventData);
			ItemInspectorUIController.I.Show(_rectTransform, eventData, _name);
		}

		public override void OnPointerUp(PointerEventData eventData)
		{
			base.OnPointerUp(eventData);
			ItemInspectorUIController.I.Close();
		}
	}
}
