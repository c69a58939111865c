// Stand-in for UltimateSurvival (survival framework): GUISystem Slot, ItemContainer, GUIController
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UltimateSurvival.GUISystem
{
    /// <summary>
    /// View of one ItemHolder inside an ItemContainer. Pointer and drag events go to the container;
    /// an item dragged onto a slot that allows it is moved, merged or swapped.
    /// </summary>
    public class Slot : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
    {
        /// <summary>Pointer down on any slot; the item is null for an empty slot.</summary>
        public static event Action<RectTransform, PointerEventData, SavableItem> OnPointerDownAction;

        private static Slot s_Dragged;

        public Message<Slot> Refreshed = new Message<Slot>();
        /// <summary>Sent by the slot an item was dropped onto.</summary>
        public Message<Slot> SlotUnderDragged = new Message<Slot>();
        /// <summary>Property names an item must all have to be put here.</summary>
        public ReorderableStringList RequiredProperties = new ReorderableStringList();
        /// <summary>Item categories allowed here (none listed: any).</summary>
        public ReorderableStringList RequiredCategories = new ReorderableStringList();

        [SerializeField] protected Image m_Icon;
        [SerializeField] protected TextMeshProUGUI m_StackDisplayer;
        [SerializeField] protected GameObject m_Highlight;

        public ItemHolder ItemHolder { get; private set; }
        public ItemContainer Parent { get; private set; }
        public SavableItem CurrentItem { get { return ItemHolder != null ? ItemHolder.CurrentItem : null; } }
        public bool HasItem { get { return CurrentItem != null; } }

        internal void Link(ItemContainer parent, ItemHolder holder)
        {
            if (ItemHolder != null)
                ItemHolder.Updated.RemoveListener(OnHolderUpdated);
            Parent = parent;
            ItemHolder = holder;
            if (ItemHolder != null)
            {
                ItemHolder.Updated.AddListener(OnHolderUpdated);
                Refresh();
            }
        }

        public virtual bool AllowsItem(SavableItem item)
        {
            return item != null && RequiredProperties.List.All(item.HasProperty)
                && (RequiredCategories.Count == 0 || RequiredCategories.List.Contains(item.ItemData.Category));
        }

        /// <summary>Marks the slot as a valid drop target.</summary>
        public virtual void Hint(bool state)
        {
        }

        public virtual void Refresh()
        {
            if (m_Icon != null)
            {
                m_Icon.sprite = HasItem ? CurrentItem.ItemData.Icon : null;
                m_Icon.enabled = HasItem;
            }
            if (m_StackDisplayer != null)
            {
                m_StackDisplayer.gameObject.SetActive(HasItem && CurrentItem.CurrentInStack > 1);
                m_StackDisplayer.text = HasItem ? CurrentItem.CurrentInStack.ToString() : string.Empty;
            }
            Refreshed.Send(this);
            if (Parent != null)
                Parent.Slot_Refreshed.Send(this);
        }

        /// <summary>Makes the given slot (the drag template) look like this one.</summary>
        public virtual void UpdateDragTemplateView(Slot slot)
        {
            if (slot.m_Icon != null && m_Icon != null)
                slot.m_Icon.sprite = m_Icon.sprite;
        }

        public virtual void UpdateConstructable(ConstructableSlotInfo info)
        {
        }

        /// <summary>True when drops here are limited to RestrictionMaxAmount.</summary>
        public virtual bool IsSlotRestriction()
        {
            return false;
        }

        public virtual int RestrictionMaxAmount()
        {
            return int.MaxValue;
        }

        /// <summary>Selection highlight.</summary>
        public void Higlight(bool state)
        {
            if (m_Highlight != null)
                m_Highlight.SetActive(state);
        }

        /// <summary>Redraws after a use (the stack was already changed by whoever consumed it).</summary>
        public void Consume()
        {
            Refresh();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            OnPointerDownAction?.Invoke(GetComponent<RectTransform>(), eventData, CurrentItem);
            Parent?.RaisePointerDown(eventData, this);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Parent?.RaisePointerUp(eventData, this);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            s_Dragged = HasItem ? this : null;
            Parent?.RaiseBeginDrag(eventData, this);
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            s_Dragged = null;
            Parent?.RaiseEndDrag(eventData, this);
        }

        public void OnDrop(PointerEventData eventData)
        {
            var source = s_Dragged;
            if (source == null || source == this || !source.HasItem || ItemHolder == null || !AllowsItem(source.CurrentItem))
                return;
            if (MoveFrom(source))
                SlotUnderDragged.Send(this);
        }

        private bool MoveFrom(Slot source)
        {
            var item = source.CurrentItem;
            var limit = IsSlotRestriction() ? RestrictionMaxAmount() : int.MaxValue;
            if (limit <= 0)
                return false;
            if (HasItem && CurrentItem.Name == item.Name && item.ItemData.StackSize > 1)
            {
                int added;
                ItemHolder.TryAddItem(item.ItemData, Mathf.Min(item.CurrentInStack, limit), out added);
                source.ItemHolder.RemoveFromStack(added);
                return added > 0;
            }
            if (HasItem)
            {
                // Swap, when the source slot takes this slot's item back.
                if (IsSlotRestriction() || !source.AllowsItem(CurrentItem))
                    return false;
                var own = CurrentItem;
                ItemHolder.SetItem(item);
                source.ItemHolder.SetItem(own);
                return true;
            }
            if (item.CurrentInStack > limit)
            {
                ItemHolder.SetItem(new SavableItem(item.ItemData, limit, item.PropertyValues));
                source.ItemHolder.RemoveFromStack(limit);
                return true;
            }
            source.ItemHolder.SetItem(null);
            ItemHolder.SetItem(item);
            return true;
        }

        private void OnHolderUpdated(ItemHolder holder)
        {
            Refresh();
        }
    }

    /// <summary>A grid of Slots bound to a list of ItemHolders, one slot per holder.</summary>
    public class ItemContainer : MonoBehaviour
    {
        private static readonly List<ItemContainer> s_Containers = new List<ItemContainer>();

        [SerializeField] private string m_Name;
        [Tooltip("Copied when the container has fewer slots than holders; if null, the first child slot is copied")]
        [SerializeField] private Slot m_SlotTemplate;

        private List<Slot> m_Slots = new List<Slot>();
        private List<ItemHolder> m_ItemHolders = new List<ItemHolder>();

        public Message<Slot> Slot_Refreshed = new Message<Slot>();
        public event Action<PointerEventData, Slot> Slot_PointerDown;
        public event Action<PointerEventData, Slot> Slot_PointerUp;
        public event Action<PointerEventData, Slot, ItemContainer> Slot_BeginDrag;
        public event Action<PointerEventData, Slot, ItemContainer> Slot_EndDrag;

        public string Name { get { return m_Name; } }
        public List<Slot> Slots { get { return m_Slots; } }
        public List<ItemHolder> ItemHolders { get { return m_ItemHolders; } }

        /// <summary>Every live container that has been set up.</summary>
        public static List<ItemContainer> All
        {
            get
            {
                s_Containers.RemoveAll(x => x == null);
                return s_Containers;
            }
        }

        /// <summary>The live container set up under this name, or null.</summary>
        public static ItemContainer Find(string name)
        {
            return All.LastOrDefault(x => x.Name == name);
        }

        public void Setup(ItemHolder holder)
        {
            Setup(new List<ItemHolder> { holder });
        }

        /// <summary>Binds one slot per holder (copying slots as needed); slots left over are hidden.</summary>
        public void Setup(List<ItemHolder> holders)
        {
            if (!s_Containers.Contains(this))
                s_Containers.Add(this);
            var slots = GetComponentsInChildren<Slot>(true).ToList();
            var template = m_SlotTemplate != null ? m_SlotTemplate : slots.FirstOrDefault();
            while (slots.Count < holders.Count && template != null)
                slots.Add(Instantiate(template, transform));

            m_ItemHolders = holders;
            m_Slots = slots.Take(holders.Count).ToList();
            for (int i = 0; i < slots.Count; i++)
            {
                var bound = i < holders.Count;
                slots[i].gameObject.SetActive(bound);
                if (bound)
                    slots[i].name = m_Name.Replace(" ", "") + "Slot" + i;
                slots[i].Link(this, bound ? holders[i] : null);
            }
        }

        public int GetItemCount(string itemName)
        {
            return m_ItemHolders.Where(x => x.HasItem && x.CurrentItem.Name == itemName).Sum(x => x.CurrentItem.CurrentInStack);
        }

        internal void RaisePointerDown(PointerEventData data, Slot slot) { Slot_PointerDown?.Invoke(data, slot); }
        internal void RaisePointerUp(PointerEventData data, Slot slot) { Slot_PointerUp?.Invoke(data, slot); }
        internal void RaiseBeginDrag(PointerEventData data, Slot slot) { Slot_BeginDrag?.Invoke(data, slot, this); }
        internal void RaiseEndDrag(PointerEventData data, Slot slot) { Slot_EndDrag?.Invoke(data, slot, this); }
    }

    /// <summary>Root of the game UI: its canvas and the player it shows.</summary>
    public class GUIController : MonoSingleton<GUIController>
    {
        [SerializeField] private Canvas m_Canvas;
        [SerializeField] private PlayerEventHandler m_Player;

        public Canvas Canvas { get { return m_Canvas != null ? m_Canvas : GetComponentInChildren<Canvas>(true); } }
        public PlayerEventHandler Player { get { return m_Player != null ? m_Player : GameController.LocalPlayer; } }
    }
}
