using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velnotia.Dto
{
    /// <summary>
    /// Items given at the first start: every entry but the last goes to the inventory, the last is the main tool.
    /// </summary>
    public class StartConfigDto
    {
        [JsonProperty("startItems")]
        private List<SimpleItemDto> _startItems = new List<SimpleItemDto>();

        [JsonIgnore]
        public List<SimpleItemDto> StartItems { get => _startItems; set => _startItems = value; }
    }
}
