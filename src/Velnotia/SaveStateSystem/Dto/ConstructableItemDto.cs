/*
 * Save record for a constructable piece: placement plus item and position lists. The lists are
 * written as "items" and "positions" through private fields, and the public properties are
 * JsonIgnore so they are not written twice.
 */
using System.Collections.Generic;
using Velnotia.Dto;
using Newtonsoft.Json;

namespace Velnotia.SaveStateSystem.Dto
{
    public class ConstructableItemDto : BuildablePieceDto
    {
        [JsonProperty("items")]
        private List<SimpleItemDto> _items;
        [JsonProperty("positions")]
        private List<int> _pos;

        [JsonIgnore]
        public List<SimpleItemDto> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        [JsonIgnore]
        public List<int> Positions
        {
            get { return _pos; }
            set { _pos = value; }
        }

        public ConstructableItemDto() { }

        /// <summary>
        /// The lists are stored by reference, not copied.
        /// </summary>
        public ConstructableItemDto(string objName, Vector3Dto position, Vector3Dto rotation, List<SimpleItemDto> items, List<int> pos) : base(objName, position, rotation)
        {
            _items = items;
            _pos = pos;
        }

        /// <summary>
        /// Leaves both lists null.
        /// </summary>
        public ConstructableItemDto(string objName, Vector3Dto position, Vector3Dto rotation) : base(objName, position, rotation)
        { }
    }
}
