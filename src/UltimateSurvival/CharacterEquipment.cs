/*
 * Keeps the character's equipment preview models in step with the cloth slots, the main tool slot
 * and the bag slot. Start gathers every EquipmentUIHolder beneath this object, configures each
 * watched slot once, then subscribes to its Updated event. On each change the holders are tried in
 * child order, and the first one that accepts the slot ends the search.
 */
using Velnotia.UI;
using UnityEngine;

namespace UltimateSurvival
{
    public class CharacterEquipment : MonoBehaviour
    {
        private static UnityLogger.ILog Log= UnityLogger.LogManager.GetLogger("CharacterEquipment");
        private EquipmentUIHolder[] _equipmentHolders;
        static CharacterEquipment()
        {
            Log.Color = Color.magenta;
        }

        private void Start()
	    {
            // This must be filled before the slots below are configured, because
            // On_EquipmentChanged walks this array.
            _equipmentHolders = GetComponentsInChildren<EquipmentUIHolder>();

		    // For all predefined equipment slots
		    foreach (var holder in CharacterUIController.I.ClothHolders)
		    {
			    // Configure from start
			    On_EquipmentChanged(holder);
			    // Subscribe for updates
			    holder.Updated.AddListener(On_EquipmentChanged);
		    }

		    var holderTool = CharacterUIController.I.MainTool.ItemHolders[0];
		    On_EquipmentChanged(holderTool);
		    holderTool.Updated.AddListener(On_EquipmentChanged);

            var bag = CharacterUIController.I.Bag.ItemHolders[0];
            On_EquipmentChanged(bag);
            bag.Updated.AddListener(On_EquipmentChanged);
	    }

	    private void On_EquipmentChanged(ItemHolder holder)
	    {
		    foreach (var equipmentHolder in _equipmentHolders)
		    {
                if(equipmentHolder.TryConfigureEquipmentPreview(holder)){
                    break;
                }
		    }
	    }
    }
}
