/*
 * Saves and restores placed buildings as JSON. SaveState walks each assigned BuildingHolder and
 * each of its pieces, recording name, position and Euler angles. It sorts every piece into one of
 * five lists by the first restorable component it has, then rewrites the whole save file.
 * TryRestoreState reads that file, or the InitialBuildings resource when no save exists.
 * BuildingHolders must be assigned before SaveState, or an empty list is written.
 */
using System.Collections.Generic;
using Velnotia.Dto;
using Velnotia.SaveStateSystem.Dto;
using UnityEngine;
using Newtonsoft.Json;
using Velnotia.Core.Utils;
using UltimateSurvival;
using UltimateSurvival.Building;

namespace Velnotia.SaveStateSystem
{
    public class BuildableSaveSystem : ISaveSystem<ListHolderDto<BuildingHolderDto>>
    {
        /// <summary>
        /// The setter replaces this reference with the caller's list, and there is no getter.
        /// </summary>
        private List<BuildingHolder> m_buildingHolders = new List<BuildingHolder>();
        private string _pathToSave;

        public List<BuildingHolder> BuildingHolders
        {
            set { m_buildingHolders = value; }
        }
        
        public BuildableSaveSystem(string pathToSave)
        {
            _pathToSave = pathToSave;
        }

        public ListHolderDto<BuildingHolderDto> TryRestoreState()
        {
            // When no save file exists yet, the initial layout from the resources file is returned
            // instead.
            if(FileUtils.FileExists(_pathToSave, true))
            {
                return FileUtils.DeserializeFromJson<ListHolderDto<BuildingHolderDto>>(_pathToSave, true);
            }
            else
            {
                return FileUtils.DeserializeFromResourcesFile<ListHolderDto<BuildingHolderDto>>("InitialBuildings", false);
            }
        }

        public void SaveState()
        {
            var buildings = new List<BuildingHolderDto>();
            foreach (var buildingHolder in m_buildingHolders)
            {
                var buildingPieceDtos = new List<BuildablePieceDto>();

                var storableBoxDtos = new List<StorageBoxDto>();
                var oneItemInteractableDtos = new List<OneItemDto>();

                var burnableInteractableDtos = new List<SmeltingStationDto>();
                var constructableDtos = new List<ConstructableItemDto>();
                
               

                foreach (var buildingPiece in buildingHolder.Pieces)
                {
                    // The base record is built once per piece and handed to whichever component
                    // converts it.
                    var buildablePieceDto = new BuildablePieceDto(buildingPiece.Name, Vector3Dto.ParseToVector3Dto(buildingPiece.transform.position), Vector3Dto.ParseToVector3Dto(buildingPiece.transform.eulerAngles));
                    var saveCompleted = false;

                    // || skips later checks once one component has matched, so this order decides
                    // the category. A piece with both a LootObject and a ConstructableItem is
                    // saved only as a storage box.
                    saveCompleted = saveCompleted || SaveRestorableItem<StorageBoxDto, LootObject>(buildingPiece, buildablePieceDto, storableBoxDtos);
                    saveCompleted = saveCompleted || SaveRestorableItem<OneItemDto, OneItemInteractable>(buildingPiece, buildablePieceDto, oneItemInteractableDtos);
                    saveCompleted = saveCompleted || SaveRestorableItem<SmeltingStationDto, BurnableItemInteractable>(buildingPiece, buildablePieceDto, burnableInteractableDtos);
                    saveCompleted = saveCompleted || SaveRestorableItem<ConstructableItemDto, ConstructableItem>(buildingPiece, buildablePieceDto, constructableDtos);
                    // Pieces with none of the four components are saved through BuildingPiece
                    // itself as plain records.
                    if (saveCompleted == false)
                    {
                        SaveRestorableItem<BuildablePieceDto, BuildingPiece>(buildingPiece, buildablePieceDto, buildingPieceDtos);
                    }
                    
                }

                // One record per BuildingHolder, with the five lists passed in constructor order.
                buildings.Add(new BuildingHolderDto(
                       new ListHolderDto<BuildablePieceDto>(buildingPieceDtos),
                       new ListHolderDto<StorageBoxDto>(storableBoxDtos),
                       new ListHolderDto<OneItemDto>(oneItemInteractableDtos),
                       new ListHolderDto<SmeltingStationDto>(burnableInteractableDtos),
                       new ListHolderDto<ConstructableItemDto>(constructableDtos)
                    ));
            }

            // The file is rewritten from scratch, so buildings missing from m_buildingHolders are
            // dropped from the save.
            FileUtils.SerializeToJson(new ListHolderDto<BuildingHolderDto>(buildings), _pathToSave, true);
        }

        /// <summary>
        /// T is the record type and T1 the component that produces it from the base record. Returns
        /// true only when the piece has a T1 and a record was added to the list.
        /// </summary>
        private bool SaveRestorableItem<T, T1>(BuildingPiece piece, BuildablePieceDto buildablePieceDto, List<T> list) where T1 : IRestorableItem<T>
        {
            var component = piece.gameObject.GetComponent<T1>();
            if (component != null)
            {
                list.Add(component.GetStorageData(buildablePieceDto));
                return true;
            }
            return false;
        }
    }
}
