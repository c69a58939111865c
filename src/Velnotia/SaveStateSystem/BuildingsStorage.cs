using System.Collections;
using System.Collections.Generic;
using UltimateSurvival;
using UltimateSurvival.Building;
using UnityEngine;
using UnityLogger;
using Velnotia.SaveStateSystem.Dto;
using Velnotia.UI;

namespace Velnotia.SaveStateSystem
{
    /// <summary>
    /// Keeps the placed buildings between launches through BuildableSaveSystem. At start the saved buildings (on a
    /// first start, the InitialBuildings resource) are rebuilt: each piece comes from the buildable database by name,
    /// at its position and rotation, and its box or station gets its contents back before its Start. They are saved
    /// again when a building changes, when the inventory closes (with a box or station beside it), and on pause or quit.
    /// </summary>
    public class BuildingsStorage : MonoBehaviour
    {
        private const string FileName = "buildings.json";
        private static readonly ILog Log = LogManager.GetLogger("BuildingsStorage");

        private readonly List<BuildingHolder> _holders = new List<BuildingHolder>();
        private BuildableSaveSystem _saveSystem;

        private void Start()
        {
            _saveSystem = new BuildableSaveSystem(FileName) { BuildingHolders = _holders };
            var state = _saveSystem.TryRestoreState();
            foreach (var building in state.dataList ?? new List<BuildingHolderDto>())
            {
                var holder = AddHolder();
                Restore(holder, building.BuildingsHolder);
                Restore(holder, building.StorageBoxesHolder);
                Restore(holder, building.OneItemInteractableHolder);
                Restore(holder, building.BurnableItemInteractableHolder);
                Restore(holder, building.ConstructableItemInteractableHolder);
            }
            if (_holders.Count == 0)
                AddHolder();
            Log.InfoF("Buildings restored: {0}", string.Join(", ", _holders.ConvertAll(x => string.Join(" ", new List<BuildingPiece>(x.Pieces).ConvertAll(p => p.Name)))));

            _holders.ForEach(x => x.Changed.AddListener(SaveNextFrame));
            AbstractUIController.CanvasToggled += OnPanelToggled;
            SaveNextFrame();
        }

        private void OnDestroy()
        {
            AbstractUIController.CanvasToggled -= OnPanelToggled;
        }

        private void OnPanelToggled(Canvas root, bool opened)
        {
            if (!opened && root.GetComponentInParent<InventoryUIController>() != null)
                _saveSystem.SaveState();
        }

        private BuildingHolder AddHolder()
        {
            var holder = new GameObject("Building").AddComponent<BuildingHolder>();
            _holders.Add(holder);
            return holder;
        }

        /// <summary>Each piece's data is handed to its saving component before that component's Start.</summary>
        private void Restore<T>(BuildingHolder holder, ListHolderDto<T> pieces) where T : BuildablePieceDto
        {
            foreach (var dto in pieces.dataList ?? new List<T>())
            {
                var prefab = GameController.Instance.BuildableDatabase.GetGameObject(dto.objName);
                if (prefab == null)
                {
                    Log.ErrF("No buildable {0}", dto.objName);
                    continue;
                }
                var piece = holder.Add(prefab, Vector3Dto.ParseToVector3(dto.position), Quaternion.Euler(Vector3Dto.ParseToVector3(dto.rotation)));
                piece.GetComponent<IRestorableItem<T>>().RestoreData(dto);
            }
        }

        /// <summary>A new piece saves its contents once its Start has run.</summary>
        private void SaveNextFrame()
        {
            StartCoroutine(C_Save());
        }

        private IEnumerator C_Save()
        {
            yield return null;
            _saveSystem.SaveState();
        }

        private void OnApplicationPause(bool paused)
        {
            if (paused)
                _saveSystem.SaveState();
        }

        private void OnApplicationQuit()
        {
            _saveSystem.SaveState();
        }
    }
}
