/*
 * Save record that BuildableSaveSystem writes for pieces with a LootObject component: placement
 * plus the stored items list.
 */
using System.Collections.Generic;
using Velnotia.Dto;
using Newtonsoft.Json;

namespace Velnotia.SaveStateSystem.Dto
{
    public class StorageBoxDto : BuildablePieceDto
    {

        [JsonProperty]
        public List<ItemDto> storedItems;
        
        public StorageBoxDto(string objName, Vector3Dto position, Vector3Dto rotation, List<ItemDto> storedItems) : base(objName, position, rotation)
        {
            // Keeps the caller's list by reference.
            this.storedItems = storedItems;
        }
    }
}
