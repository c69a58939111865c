// Stand-in for UltimateSurvival (survival framework): Building.BuildingPiece, a placeable building prefab
using UnityEngine;
using Velnotia.SaveStateSystem;
using Velnotia.SaveStateSystem.Dto;

namespace UltimateSurvival.Building
{
    /// <summary>
    /// A plain piece saves only its name, position and rotation, which the building applies when
    /// it rebuilds the piece; pieces with a box or station save through that component instead.
    /// </summary>
    public class BuildingPiece : MonoBehaviour, IRestorableItem<BuildablePieceDto>
    {
        [SerializeField] private string m_Name;
        [SerializeField] private RequiredItem[] m_RequiredItems = new RequiredItem[0];

        /// <summary>Key in the BuildableDatabase.</summary>
        public string Name { get { return m_Name; } }
        public RequiredItem[] RequiredItems { get { return m_RequiredItems; } }

        public void RestoreData(BuildablePieceDto data)
        {
        }

        public BuildablePieceDto GetStorageData(BuildablePieceDto buildable)
        {
            return buildable;
        }
    }
}
