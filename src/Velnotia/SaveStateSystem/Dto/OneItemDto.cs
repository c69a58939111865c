/*
 * Save record for a piece holding an input and an output item. It stores placement, both items,
 * the elapsed time and a backup timestamp as a long.
 */
using Velnotia.Dto;

namespace Velnotia.SaveStateSystem.Dto
{
    [System.Serializable]
    public class OneItemDto : BuildablePieceDto
    {
        public ItemDto InputItem;

        public ItemDto OutputItem;

        public float elapsedTime;

        public long BackupTime;

        public OneItemDto(string objName, Vector3Dto position, Vector3Dto rotation, ItemDto inputItem, ItemDto outputItem, float elapsedTime, long backupTime) : base(objName, position, rotation)
        {
            InputItem = inputItem;
            OutputItem = outputItem;
            this.elapsedTime = elapsedTime;
            BackupTime = backupTime;
        }

    }
}
