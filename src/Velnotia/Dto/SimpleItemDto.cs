using Newtonsoft.Json;

namespace Velnotia.Dto
{
    /// <summary>
    /// An item name with a count, as the config and the save files write it.
    /// </summary>
    public class SimpleItemDto
    {
        [JsonProperty("itemName")]
        private string _itemName;

        [JsonProperty("itemCount")]
        private int _itemCount;

        [JsonIgnore]
        public string ItemName { get => _itemName; set => _itemName = value; }

        [JsonIgnore]
        public int ItemCount { get => _itemCount; set => _itemCount = value; }

        public SimpleItemDto() { }

        /// <summary>The item's name and the count in its stack.</summary>
        public SimpleItemDto(UltimateSurvival.SavableItem item)
        {
            _itemName = item.Name;
            _itemCount = item.CurrentInStack;
        }
    }

    /// <summary>
    /// A drop-table entry: the item is given with the chance (0 to 1).
    /// </summary>
    public class SimpleItemChanceDto : SimpleItemDto
    {
        [JsonProperty("chance")]
        private float _chance;

        [JsonIgnore]
        public float Chance { get => _chance; set => _chance = value; }
    }

    /// <summary>
    /// An item with one float property, such as the durability of an item on the anvil.
    /// </summary>
    public class FloatPropertyItemDto : SimpleItemDto
    {
        [JsonProperty("propertyName")]
        private string _propertyName;

        [JsonProperty("propertyValue")]
        private float _propertyValue;

        [JsonIgnore]
        public string PropertyName { get => _propertyName; set => _propertyName = value; }

        [JsonIgnore]
        public float PropertyValue { get => _propertyValue; set => _propertyValue = value; }
    }
}
