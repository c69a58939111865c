// Stand-in for UltimateSurvival (survival framework): Anvil, the repair station, with its required material element
using System.Collections;
using System.Linq;
using UnityEngine;
using Velnotia.UI;

namespace UltimateSurvival
{
    /// <summary>
    /// Repairs the item placed in its input: a damaged item with a recipe needs that share of each
    /// recipe material, taken from the inventory when the repair starts. After the repair time the
    /// item, back to full durability, goes to the result.
    /// </summary>
    public class Anvil : ProgressInteractableObject
    {
        private const float UPDATE_INTERVAL = 0.1f;

        /// <summary>One material of the repair: how many it needs, aligned with the input item's recipe.</summary>
        public class RequiredElement
        {
            public string Name { get; private set; }
            public int Needs { get; private set; }

            public RequiredElement(string name, int needs)
            {
                Name = name;
                Needs = needs;
            }

            /// <summary>The player holds at least Needs of it.</summary>
            public bool HasEnough()
            {
                return InventoryUIController.I.GetItemCount(Name) >= Needs;
            }
        }

        [SerializeField] private string m_DurabilityProperty = "Durability";
        [SerializeField] private float m_RepairDuration = 5f;

        private float m_Elapsed;

        public ItemHolder InputHolder { get; private set; }
        public ItemHolder ResultHolder { get; private set; }
        public SavableItem InputItem { get { return InputHolder.CurrentItem; } }
        public RequiredElement[] RequiredItems { get; private set; }

        /// <summary>The input holds a damaged item that has a recipe; sent again on every input change.</summary>
        public Value<bool> InputItemReadyForRepair = new BoolValue(false);
        public Activity Repairing = new Activity();

        protected override void Start()
        {
            base.Start();
            InputHolder = new ItemHolder();
            ResultHolder = new ItemHolder();
            RequiredItems = new RequiredElement[0];
            InputHolder.Updated.AddListener(On_InputHolderUpdated);
            Repairing.AddStartTryer(TryStart_Repairing);
            Repairing.AddStartListener(() => StartCoroutine(C_Repair()));
            Repairing.AddStopListener(OnStop_Repairing);
        }

        /// <summary>Opens the repair window beside the inventory, as the other stations do.</summary>
        public override void OnInteract(PlayerEventHandler player, FPManager fpManager)
        {
            InventoryUIController.I.Open();
            CharacterUIController.I.Close();
            AnvilUIController.I.Open(this);
            InputItemReadyForRepair.SetAndForceUpdate(InputItemReadyForRepair.Get());

            InventoryUIController.I.RemoveAllCloseListeners();
            InventoryUIController.I.AddCloseListener(AnvilUIController.I.Close);
            InventoryUIController.I.AddCloseListener(InventoryUIController.I.Close);
        }

        protected override void On_SkipSuccessed(int amount)
        {
            base.On_SkipSuccessed(amount);
            m_Elapsed = m_RepairDuration;
        }

        private void On_InputHolderUpdated(ItemHolder holder)
        {
            var item = holder.CurrentItem;
            var durability = item ? item.GetPropertyValue(m_DurabilityProperty) : null;
            var ready = durability != null && durability.Float.Current < durability.Float.Default && item.ItemData.Recipe.RequiredItems.Length > 0;
            // The damaged share of each material, at least one: half worn needs half the recipe.
            var damage = ready ? 1f - durability.Float.Ratio : 0f;
            RequiredItems = ready
                ? item.ItemData.Recipe.RequiredItems.Select(x => new RequiredElement(x.Name, Mathf.Max(1, Mathf.CeilToInt(x.Amount * damage)))).ToArray()
                : new RequiredElement[0];
            if (!item)
                Repairing.ForceStop();
            InputItemReadyForRepair.SetAndForceUpdate(ready);
        }

        private bool TryStart_Repairing()
        {
            if (!InputItemReadyForRepair.Get() || ResultHolder.HasItem || !RequiredItems.All(x => x.HasEnough()))
                return false;
            int removed;
            foreach (var required in RequiredItems)
                InventoryUIController.I.RemoveItem(required.Name, required.Needs, out removed);
            return true;
        }

        private void OnStop_Repairing()
        {
            StopAllCoroutines();
            m_Elapsed = 0;
            Progress.Set(0);
            TimeToFinish.Set(0);
        }

        private IEnumerator C_Repair()
        {
            m_Elapsed = 0;
            while (m_Elapsed < m_RepairDuration)
            {
                yield return new WaitForSeconds(UPDATE_INTERVAL);
                m_Elapsed += UPDATE_INTERVAL;
                TimeToFinish.Set(Mathf.Max(0, m_RepairDuration - m_Elapsed));
                Progress.Set(Mathf.Clamp01(m_Elapsed / m_RepairDuration));
            }
            var item = InputItem;
            var durability = item.GetPropertyValue(m_DurabilityProperty);
            var range = durability.Float;
            range.Current = range.Default;
            durability.SetValue(ItemProperty.Type.Float, range);
            ResultHolder.SetItem(item);
            InputHolder.SetItem(null);
        }
    }
}
