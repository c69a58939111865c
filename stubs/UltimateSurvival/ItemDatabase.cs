// Stand-in for UltimateSurvival (survival framework): ItemDatabase, the item definitions asset (Resources "Custom Data/Items/Item Database")
using System.Collections.Generic;
using UnityEngine;
using Velnotia.Dto;
using Velnotia.UI;

namespace UltimateSurvival
{
    public class ItemDatabase : ScriptableObject
    {
        [SerializeField] private List<ItemData> m_Items = new List<ItemData>();

        public List<ItemData> Items { get { return m_Items; } }

        /// <summary>Exact name match; data is null when there is none.</summary>
        public bool FindItemByName(string name, out ItemData data)
        {
            data = m_Items.Find(x => x.Name == name);
            return data != null;
        }

        public bool FindItemById(int id, out ItemData data)
        {
            data = m_Items.Find(x => x.Id == id);
            return data != null;
        }

        /// <summary>
        /// What a workstation makes: one row per item with a String property named after the
        /// workstation (its value is the product's name); amount = inputs per product.
        /// </summary>
        public List<RecipeItem> GetInputElements(string workstationName)
        {
            var list = new List<RecipeItem>();
            foreach (var input in m_Items)
            {
                var property = input.PropertyValues.Find(x => x.Name == workstationName);
                ItemData output;
                if (property == null || !FindItemByName(property.String, out output))
                    continue;
                var amount = output.IsMadable ? output.MadableRecipe.RequiredItems[0].Amount : 1;
                list.Add(new RecipeItem(input.Name, output.Name, input.Icon, output.Icon, amount));
            }
            return list;
        }

        /// <summary>Puts the saved item back into the holder; a null or unknown item leaves it as it is.</summary>
        public void TryRestoreSlot(SimpleItemDto dto, ItemHolder holder)
        {
            ItemData data;
            if (dto == null || dto.ItemCount <= 0 || !FindItemByName(dto.ItemName, out data))
                return;
            holder.SetItem(new SavableItem(data, dto.ItemCount));
        }

        /// <summary>Like the simple form, and the saved float properties (e.g. partial burn times) come back too.</summary>
        public void TryRestoreSlot(ItemDto dto, ItemHolder holder)
        {
            ItemData data;
            if (dto == null || dto.ItemCount <= 0 || !FindItemByName(dto.ItemName, out data))
                return;
            var item = new SavableItem(data, dto.ItemCount);
            for (int i = 0; i < dto.propertyNames.Count && i < dto.propertyValues.Count; i++)
            {
                var value = item.GetPropertyValue(dto.propertyNames[i]);
                if (value == null)
                    continue;
                var range = value.Float;
                range.Current = dto.propertyValues[i];
                value.SetValue(ItemProperty.Type.Float, range);
            }
            holder.SetItem(item);
        }
    }
}
