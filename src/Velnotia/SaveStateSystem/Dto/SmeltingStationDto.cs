/*
 * Save record that BuildableSaveSystem writes for pieces with a BurnableItemInteractable. It
 * stores placement plus fuel, input and loot items and a backup timestamp.
 */
using Velnotia.Dto;

namespace Velnotia.SaveStateSystem.Dto
{
    [System.Serializable]
    public class SmeltingStationDto : BuildablePieceDto
    {
        public ItemDto FuelItem;
        public ItemDto InputItem;
        public SimpleItemDto LootItem;
        public long BackupTime;

        public SmeltingStationDto(string objName, Vector3Dto position, Vector3Dto rotation, ItemDto fuelItem, ItemDto inputItem, SimpleItemDto lootItem, long backupTime) : base(objName, position, rotation)
        {
            FuelItem = fuelItem;
            InputItem = inputItem;
            LootItem = lootItem;
            BackupTime = backupTime;
        }
    }
}
