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

        public float GetPropertyValueByName(string name)
        {
            var index = propertyNames.IndexOf(name);
            return index < 0 ? 0f : propertyValues[index];
        }
    }
}
