// Stand-in for UltimateSurvival (survival framework): ItemProperty (+Value, Type, ranges), RequiredItem, Recipe, ItemData, SavableItem, ItemHolder, InventoryUtils
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UltimateSurvival
{
    public class ItemProperty
    {
        public enum Type { None, Bool, Int, RandomInt, Float, String, Sound }

        [Serializable]
        public struct FloatRange
        {
            [SerializeField] private float m_Current;
            [SerializeField] private float m_Default;

            public float Current { get { return m_Current; } set { m_Current = value; } }
            public float Default { get { return m_Default; } }
            /// <summary>Current / Default, e.g. 3 of 10 left gives 0.3.</summary>
            public float Ratio { get { return m_Default == 0f ? 0f : m_Current / m_Default; } }
        }

        [Serializable]
        public struct IntRange
        {
            [SerializeField] private int m_Current;

            public int Current { get { return m_Current; } set { m_Current = value; } }
        }

        [Serializable]
        public struct RandomIntRange
        {
            [SerializeField] private int m_Min;
            [SerializeField] private int m_Max;

            /// <summary>A new random value in [Min, Max] on each read.</summary>
            public int RandomValue { get { return UnityEngine.Random.Range(m_Min, m_Max + 1); } }
        }

        /// <summary>A named, typed property of an item; each SavableItem owns its own copies.</summary>
        [Serializable]
        public class Value
        {
            [SerializeField] private string m_Name;
            [SerializeField] private Type m_Type;
            [SerializeField] private bool m_Bool;
            [SerializeField] private IntRange m_Int;
            [SerializeField] private RandomIntRange m_RandomInt;
            [SerializeField] private FloatRange m_Float;
            [SerializeField] private string m_String;
            [SerializeField] private AudioClip m_Sound;

            public string Name { get { return m_Name; } }
            public Type Type { get { return m_Type; } }
            public bool Bool { get { return m_Bool; } }
            public IntRange Int { get { return m_Int; } }
            public RandomIntRange RandomInt { get { return m_RandomInt; } }
            public FloatRange Float { get { return m_Float; } }
            public string String { get { return m_String; } }
            public AudioClip Sound { get { return m_Sound; } }

            public void SetValue(Type type, object value)
            {
                m_Type = type;
                switch (type)
                {
                    case Type.Bool: m_Bool = (bool)value; break;
                    case Type.Int: m_Int = (IntRange)value; break;
                    case Type.RandomInt: m_RandomInt = (RandomIntRange)value; break;
                    case Type.Float: m_Float = (FloatRange)value; break;
                    case Type.String: m_String = (string)value; break;
                    case Type.Sound: m_Sound = (AudioClip)value; break;
                }
            }

            public Value GetClone()
            {
                return (Value)MemberwiseClone();
            }
        }
    }

    [Serializable]
    public class RequiredItem
    {
        [SerializeField] private string m_Name;
        [SerializeField] private int m_Amount = 1;

        public string Name { get { return m_Name; } }
        public int Amount { get { return m_Amount; } }
    }

    [Serializable]
    public class Recipe
    {
        [SerializeField] private RequiredItem[] m_RequiredItems = new RequiredItem[0];
        [SerializeField] private float m_Duration = 1f;

        public RequiredItem[] RequiredItems { get { return m_RequiredItems; } }
        /// <summary>Seconds to make one item.</summary>
        public float Duration { get { return m_Duration; } }
    }

    /// <summary>Definition of an item kind, kept in the ItemDatabase; items are equal by Name.</summary>
    [Serializable]
    public class ItemData
    {
        [SerializeField] private int m_Id;
        [SerializeField] private string m_Name;
        [SerializeField] private string m_DisplayName;
        [SerializeField] private string m_Category;
        [SerializeField] private Sprite m_Icon;
        [SerializeField] private Sprite m_ToolIcon;
        [SerializeField] private int m_StackSize = 1;
        [SerializeField] private List<ItemProperty.Value> m_PropertyValues = new List<ItemProperty.Value>();
        [SerializeField] private Recipe m_Recipe = new Recipe();
        [SerializeField] private Recipe m_MadableRecipe = new Recipe();

        public int Id { get { return m_Id; } }
        public string Name { get { return m_Name; } }
        public string DisplayName { get { return string.IsNullOrEmpty(m_DisplayName) ? m_Name : m_DisplayName; } }
        public string Category { get { return m_Category; } }
        /// <summary>The item's art; missing art is a blank placeholder named after the item.</summary>
        public Sprite Icon { get { return m_Icon ?? (m_Icon = new Sprite { name = m_Name }); } }
        public Sprite ToolIcon { get { return m_ToolIcon; } }
        /// <summary>Most of this item one holder takes; 1 = not stackable.</summary>
        public int StackSize { get { return Mathf.Max(1, m_StackSize); } }
        public List<ItemProperty.Value> PropertyValues { get { return m_PropertyValues; } }
        /// <summary>Crafting recipe (may list no items).</summary>
        public Recipe Recipe { get { return m_Recipe; } }
        /// <summary>Workstation recipe: RequiredItems[0].Amount inputs make one of this item in Duration seconds.</summary>
        public Recipe MadableRecipe { get { return m_MadableRecipe; } }
        public bool IsMadable { get { return m_MadableRecipe != null && m_MadableRecipe.RequiredItems.Length > 0; } }
    }

    /// <summary>
    /// An item instance (a stack) with its own property values. Stack changes are reported to the
    /// holder that keeps it.
    /// </summary>
    public class SavableItem
    {
        private int m_CurrentInStack;

        internal event Action Changed;

        public ItemData ItemData { get; private set; }
        public string Name { get { return ItemData.Name; } }
        public Recipe Recipe { get { return ItemData.Recipe; } }
        public List<ItemProperty.Value> PropertyValues { get; private set; }

        public int CurrentInStack
        {
            get { return m_CurrentInStack; }
            set
            {
                m_CurrentInStack = value;
                Changed?.Invoke();
            }
        }

        /// <summary>Property values are copied from the data, and replaced by the custom ones of the same name.</summary>
        public SavableItem(ItemData data, int count = 1, List<ItemProperty.Value> customPropertyValues = null)
        {
            ItemData = data;
            m_CurrentInStack = count;
            PropertyValues = data.PropertyValues.Select(x => x.GetClone()).ToList();
            if (customPropertyValues == null)
                return;
            foreach (var custom in customPropertyValues)
            {
                var index = PropertyValues.FindIndex(x => x.Name == custom.Name);
                if (index >= 0)
                    PropertyValues[index] = custom.GetClone();
                else
                    PropertyValues.Add(custom.GetClone());
            }
        }

        public bool HasProperty(string name)
        {
            return PropertyValues.Exists(x => x.Name == name);
        }

        /// <summary>This item's own value (changes to it stay with the item); null when missing.</summary>
        public ItemProperty.Value GetPropertyValue(string name)
        {
            return PropertyValues.Find(x => x.Name == name);
        }

        public static implicit operator bool(SavableItem item)
        {
            return item != null;
        }

        public override string ToString()
        {
            return Name + " x" + m_CurrentInStack;
        }
    }

    /// <summary>The content of one inventory cell, independent of the UI.</summary>
    public class ItemHolder
    {
        /// <summary>Sent after every change of the content (set, add, remove, stack change).</summary>
        public Message<ItemHolder> Updated = new Message<ItemHolder>();

        public SavableItem CurrentItem { get; private set; }
        public bool HasItem { get { return CurrentItem != null; } }
        public int SlotId { get; set; }

        /// <summary>null empties the holder.</summary>
        public void SetItem(SavableItem item)
        {
            if (CurrentItem != null)
                CurrentItem.Changed -= OnItemChanged;
            CurrentItem = item;
            if (CurrentItem != null)
                CurrentItem.Changed += OnItemChanged;
            Updated.Send(this);
        }

        /// <summary>
        /// Merges into the same item up to its stack size, or starts a stack in an empty holder;
        /// added is how many were taken (0 for another item or a full stack).
        /// </summary>
        public bool TryAddItem(ItemData data, int amount, out int added, List<ItemProperty.Value> customPropertyValues = null)
        {
            added = 0;
            if (data == null || amount <= 0)
                return false;
            if (HasItem)
            {
                if (CurrentItem.Name != data.Name)
                    return false;
                added = Mathf.Min(amount, data.StackSize - CurrentItem.CurrentInStack);
                if (added <= 0)
                {
                    added = 0;
                    return false;
                }
                CurrentItem.CurrentInStack += added;
                return true;
            }
            added = Mathf.Min(amount, data.StackSize);
            SetItem(new SavableItem(data, added, customPropertyValues));
            return true;
        }

        /// <summary>True only if this holder can take the whole amount.</summary>
        public bool CanAddItem(ItemData data, int amount)
        {
            if (data == null)
                return false;
            if (!HasItem)
                return amount <= data.StackSize;
            return CurrentItem.Name == data.Name && CurrentItem.CurrentInStack + amount <= data.StackSize;
        }

        public void RemoveFromStack(int amount)
        {
            int removed;
            RemoveFromStack(amount, out removed);
        }

        /// <summary>Removes up to amount; the holder is emptied when nothing is left.</summary>
        public void RemoveFromStack(int amount, out int removed)
        {
            removed = 0;
            if (!HasItem || amount <= 0)
                return;
            removed = Mathf.Min(amount, CurrentItem.CurrentInStack);
            if (removed >= CurrentItem.CurrentInStack)
                SetItem(null);
            else
                CurrentItem.CurrentInStack -= removed;
        }

        private void OnItemChanged()
        {
            Updated.Send(this);
        }
    }

    public static class InventoryUtils
    {
        public static List<ItemHolder> CreateListOfHolders(int count)
        {
            var holders = new List<ItemHolder>(count);
            for (int i = 0; i < count; i++)
                holders.Add(new ItemHolder());
            return holders;
        }
    }
}
