/*
 * On the first run only, after the end of the first frame, gives the player the configured start
 * items. Every entry but the last goes into the inventory, and the last becomes the equipped main
 * tool. The first-time flag is cleared afterwards, so later runs skip this.
 */
using System.Collections;
using static Velnotia.Core.AppModel;
using Velnotia.Storage;
using UnityEngine;
using UnityLogger;

namespace Velnotia
{
    public class StartConfigController : MonoBehaviour
    {
        static ILog Log;

        static StartConfigController()
        {
            Log = LogManager.GetLogger("StartConfigController");
        }

        IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();
            if (RpgData.IsFirstTime)
            {
                Log.InfoF("Init first time items");
                // The bound stops before the last entry, which is equipped as the main tool below;
                // the list needs at least one entry.
                for (int i = 0; i < GameState.StartConfigDto.StartItems.Count - 1; i++)
                {
                    var dto = GameState.StartConfigDto.StartItems[i];
                    UI.InventoryUIController.I.AddItem(dto.ItemName, dto.ItemCount, out _);
                }
                
                // equip last item as main tool
                var mainToolDto = GameState.StartConfigDto.StartItems[GameState.StartConfigDto.StartItems.Count - 1];
                UltimateSurvival.GameController.Instance.ItemDatabase.FindItemByName(mainToolDto.ItemName,
                    out var mainTool);
                UI.CharacterUIController.I.UpdateMainTool(
                    new UltimateSurvival.SavableItem(mainTool, mainToolDto.ItemCount), true);

                RpgData.IsFirstTime = false;
            }
        }
    }
}
