// Stand-in for UltimateSurvival (survival framework): PlayerEventHandler, HealthEventData, IOverlappedObject, IInventoryTrigger, FPManager, InteractionType, DamageArea, Firelight
using System;
using UltimateSurvival.Building;
using UltimateSurvival.GUISystem;
using UnityEngine;
using Velnotia.Core;
using Velnotia.Storage;

namespace UltimateSurvival
{
    /// <summary>
    /// The player's event hub (health, ChangeHealth and Death come from EntityEventHandler). Equipping
    /// is answered here: ChangeEquippedItem makes the item the equipped one; OpenBuildingPlan(true)
    /// equips the "BuildingPlan" item and starts SelectBuildable, OpenBuildingPlan(false) gives the
    /// tool held before back (if the plan is in hand).
    /// </summary>
    public partial class PlayerEventHandler : EntityEventHandler
    {
        // The vitals, level and XP are the saved RpgData values themselves.
        public PersistedValue<float> Hunger = RpgData.Hunger;
        public PersistedValue<float> Thirst = RpgData.Thirst;
        public PersistedValue<float> Stamina = RpgData.Stamina;
        public Value<int> Defense = new Value<int>(0);
        public PersistedValue<int> Level = RpgData.PlayerLevel;
        public PersistedValue<int> XP = RpgData.XP;

        public Attempt<int> IncreaseXp = new Attempt<int>();
        public Attempt<Slot> ConsumeItem = new Attempt<Slot>();
        /// <summary>(item or null, updateUI) makes the item the equipped one.</summary>
        public Attempt<SavableItem, bool> ChangeEquippedItem = new Attempt<SavableItem, bool>();
        public Value<SavableItem> EquippedItem = new Value<SavableItem>(null);

        public Attempt<bool> OpenBuildingPlan = new Attempt<bool>();
        public Activity SelectBuildable = new Activity();
        public Activity DemolishBuildable = new Activity();
        public Value<BuildingPiece> SelectedBuildable = new Value<BuildingPiece>(null);
        public Value<IOverlappedObject> DemolishRaycastObject = new Value<IOverlappedObject>(null);
        public Message PlaceObject = new Message();

        public bool IsStatsInited { get; set; }

        /// <summary>XP needed on the current level (the config's per-level list; the last entry repeats).</summary>
        public int XpForCurrentLevel { get { return PerLevel(AppModel.GameState.InGameConfig.XpPerLevel); } }

        /// <summary>Learning points granted on reaching the current level.</summary>
        public int LearningPointsCurrentLevel { get { return PerLevel(AppModel.GameState.InGameConfig.LearningPoints); } }

        private SavableItem m_ToolBeforePlan;

        private void Awake()
        {
            ChangeEquippedItem.SetTryer((item, updateUI) =>
            {
                EquippedItem.Set(item);
                return true;
            });
            OpenBuildingPlan.SetTryer(Try_OpenBuildingPlan);
        }

        private bool Try_OpenBuildingPlan(bool open)
        {
            if (!open)
            {
                SelectBuildable.ForceStop();
                // A plan not in hand (e.g. closed on death) leaves the tool in hand.
                return EquippedItem.Get()?.Name != "BuildingPlan" || ChangeEquippedItem.Try(m_ToolBeforePlan, true);
            }
            ItemData plan;
            if (!GameController.Instance.ItemDatabase.FindItemByName("BuildingPlan", out plan))
                return false;
            if (EquippedItem.Get() == null || EquippedItem.Get().Name != plan.Name)
                m_ToolBeforePlan = EquippedItem.Get();
            ChangeEquippedItem.Try(new SavableItem(plan), true);
            if (SelectBuildable.Active || SelectBuildable.TryStart())
                return true;
            ChangeEquippedItem.Try(m_ToolBeforePlan, true);
            return false;
        }

        private int PerLevel(System.Collections.Generic.List<int> values)
        {
            return values[Mathf.Clamp(Level.Get() - 1, 0, values.Count - 1)];
        }
    }

    /// <summary>A signed health change.</summary>
    public class HealthEventData
    {
        public float Delta { get; private set; }

        public HealthEventData() { }

        public HealthEventData(float delta)
        {
            Delta = delta;
        }

        public void SetDelta(float delta)
        {
            Delta = delta;
        }
    }

    /// <summary>Something the player can look at or overlap.</summary>
    public interface IOverlappedObject
    {
        bool CanBeOverlapped();
        GameObject GameObject();
        Vector3 HitPivotPoint();
        Vector3 HitPivotNormal();
        string Name();
    }

    /// <summary>Marks world objects that open an inventory-side window when interacted with.</summary>
    public interface IInventoryTrigger { }

    /// <summary>The first-person view manager, passed along with interactions.</summary>
    public class FPManager { }

    public enum InteractionType { Clickable, Holdable }

    /// <summary>Optional damage zone (e.g. around a fire).</summary>
    public class DamageArea : MonoBehaviour
    {
        public bool Active { get; set; }
    }

    public class Firelight : MonoBehaviour
    {
        /// <summary>The light is shown while on.</summary>
        public void Toggle(bool on)
        {
            gameObject.SetActive(on);
        }
    }
}
