/*
 * Save record for an anvil. It holds the base placement plus the item to repair, the repaired
 * item, the elapsed time and a backup timestamp stored as a long.
 */
using Velnotia.Dto;

namespace Velnotia.SaveStateSystem.Dto
{
    [System.Serializable]
    public class AnvilDto : BuildablePieceDto
    {
        public FloatPropertyItemDto ItemToRepair;
        public FloatPropertyItemDto ItemRepaired;
        public float elapsedTime;
        public long BackupTime;

        /// <summary>
        /// Placement values go to the base constructor, and the rest are copied field by field.
        /// </summary>
        public AnvilDto(string objName, Vector3Dto position, Vector3Dto rotation, FloatPropertyItemDto itemToRepair, FloatPropertyItemDto itemRepaired, float elapsedTime, long backupTime) : base(objName, position, rotation)
        {
            ItemToRepair = itemToRepair;
            ItemRepaired = itemRepaired;
            this.elapsedTime = elapsedTime;
            BackupTime = backupTime;
        }
    }
}
