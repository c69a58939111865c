/*
 * Shop inbox entry mapped to JSON keys "Id", "itemName", "itemCount" and "gameSku" through
 * JsonProperty attributes.
 */
using Velnotia.Dto;
using Newtonsoft.Json;

namespace Velnotia.Shop
{
    public class InboxItemDto
    {
        [JsonProperty("Id")]
        public int Id;
        [JsonProperty("itemName")]
        public string ItemName;
        [JsonProperty("itemCount")]
        public int ItemCount;
        [JsonProperty("gameSku")]
        public string GameSku;
        public InboxItemDto(int id, string name, int count,string gameSku)
        {
            Id = id;
            ItemName = name;
            ItemCount = count;
            GameSku = gameSku;
        }

        /// <summary>
        /// Parameterless constructor for Json.NET to use when deserializing.
        /// </summary>
        public InboxItemDto()
        {
            
        }
        /// <summary>
        /// Leaves GameSku out of the text.
        /// </summary>
        public override string ToString()
        {
            return $"InboxItemDto Id:{Id}, itemName: {ItemName}, itemCount: {ItemCount}";
        }
    }
}
