/*
 * One saved building. Its pieces are split by category into five lists, and BuildableSaveSystem
 * puts each piece into exactly one of them.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    [System.Serializable]
    public class BuildingHolderDto
    {
        /// <summary>
        /// Pieces with no storage, one-item, burnable or constructable component.
        /// </summary>
        public ListHolderDto<BuildablePieceDto> BuildingsHolder;
        public ListHolderDto<StorageBoxDto> StorageBoxesHolder;
        public ListHolderDto<OneItemDto> OneItemInteractableHolder;
        public ListHolderDto<SmeltingStationDto> BurnableItemInteractableHolder;
        public ListHolderDto<ConstructableItemDto> ConstructableItemInteractableHolder;

        /// <summary>
        /// Arguments must follow the order BuildableSaveSystem.SaveState passes them in.
        /// </summary>
        public BuildingHolderDto(ListHolderDto<BuildablePieceDto> buildingsHolder, ListHolderDto<StorageBoxDto> storageBoxesHolder, ListHolderDto<OneItemDto> oneItemsHolder, ListHolderDto<SmeltingStationDto> burnableItemsHolder, ListHolderDto<ConstructableItemDto> constructableItemsHolder)
        {
            BuildingsHolder = buildingsHolder;
            StorageBoxesHolder = storageBoxesHolder;
            OneItemInteractableHolder = oneItemsHolder;
            BurnableItemInteractableHolder = burnableItemsHolder;
            ConstructableItemInteractableHolder = constructableItemsHolder;
        }
    }
}
