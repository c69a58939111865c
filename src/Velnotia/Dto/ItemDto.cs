using System.Collections.Generic;

namespace Velnotia.Dto
{
    /// <summary>
    /// A saved slot: the item with the current values of its float properties.
    /// </summary>
    public class ItemDto : SimpleItemDto
    {
        public List<string> propertyNames = new List<string>();

        public List<float> propertyValues = new List<float>();

        /// <summary>The holder's item with the current values of its float properties.</summary>
        public static ItemDto CreateFromItemHolder(UltimateSurvival.ItemHolder holder)
        {
            var item = holder.CurrentItem;
            var dto = new ItemDto { ItemName = item.Name, ItemCount = item.CurrentInStack };
            foreach (var value in item.PropertyValues)
            {
                if (value.Type != UltimateSurvival.ItemProperty.Type.Float)
                    continue;
                dto.propertyNames.Add(value.Name);
                dto.propertyValues.Add(value.Float.Current);
            }
            return dto;
        }

        public float GetPropertyValueByName(string name)
        {
            var index = propertyNames.IndexOf(name);
            return index < 0 ? 0f : propertyValues[index];
        }
    }
}
