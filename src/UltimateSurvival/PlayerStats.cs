/*
 * Links the player's vitals, defense, XP and level to the saved RpgData values. Start waits until
 * the end of the first frame, then sums armour defense, registers the XP and consume handlers,
 * loads the saved vitals and only then attaches the listeners that write them back. Consuming
 * applies an item's property deltas. Levelling carries surplus XP over through a nested call, and
 * each level-up restores vitals and grants learning points.
 */
using System.Collections;
using Velnotia.Core;
using Velnotia.Core.DevMode;
using Velnotia.Storage;
using Velnotia.UI;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityLogger;

namespace UltimateSurvival
{
    public class PlayerStats : PlayerBehaviour
    {
        #region [Vars]
        private static ILog Log = LogManager.GetLogger("PlayerStats");

        [SerializeField] protected AudioClip m_LevelUpSound;
        [SerializeField] protected float m_LevelUpVolume = 0.5f; //Will be applied only f **M_LevelUpSound** is assigned
        #endregion


        #region [Lifecycle]
        static PlayerStats()
        {
            Log.Color = Color.yellow;
        }

        private void Awake()
        {
            // Set in Awake so the configured maximum is in place before Start assigns the saved
            // current health.
            Player.Health.MaxHealth = AppModel.GameState.PlayerConfig.MaxHealth;
        }

        #region IEnumerator `Players stats data init` Method
        private IEnumerator Start()
        {
            // because equipment slots are inited thru Start() too
            yield return new WaitForEndOfFrame();

            //Subscribing for Equipment changes
            MonoSingleton<InventoryController>.Instance.EquipmentChanged.AddListener(On_EquipmentChanged);
            // This list is also read on every later equipment change, so defense is always
            // recomputed over these cloth slots.
            m_EquipmentHolders = CharacterUIController.I.ClothHolders;
            // Configure from start
            foreach (var holder in m_EquipmentHolders)
            {
                On_EquipmentChanged(holder);
            }
            
            
            //Subscribing to IncreaseXp action
            Player.IncreaseXp.SetTryer(Try_IncreaseXp);

            //Subscribing to Level UP Event
            Player.Level.AddChangeListener(On_LevelUp);

            // The saved values are loaded before the change listeners below are attached, so these
            // assignments do not trigger the write-back handlers.
            Player.Health.Current = RpgData.Health.Get();

            Player.Thirst.Set(RpgData.Thirst.Get());
            Player.Stamina.Set(RpgData.Stamina.Get());
            Player.Hunger.Set(RpgData.Hunger.Get());

            Player.Health.AddChangeListener(On_PlayerHealthChanged);
            Player.Thirst.AddChangeListener(On_PlayerThirstChanged);
            Player.Stamina.AddChangeListener(On_PlayerStaminaChanged);
            Player.Hunger.AddChangeListener(On_PlayerHungerChanged);

            Player.ConsumeItem.SetTryer(On_ConsumeItem);//Subscribing to the Consuming Event

            // Set last, once loading and every subscription are done.
            Player.IsStatsInited = true;
        }
        #endregion
        #endregion

        #region [Action subscriptions]
        #region Consuming
        /// <summary>
        /// Returns false, and uses nothing, for items without "Can Consume" or for calls within 0.1
        /// seconds of the previous consume.
        /// </summary>
        private bool On_ConsumeItem(Slot slot)
        {
            SavableItem item = slot.CurrentItem;

            if (item.HasProperty("Can Consume") && Time.time - m_LastConsumeTime > 0.1f)
            {
                if (item.HasProperty("Thirst Change"))// set thirst value
                {
                    // Thirst changes only while it is in the range 0 to below 100. At 100 the
                    // item's thirst change is skipped, but the item is still used up.
                    if (Player.Thirst.Get() < 100f && Player.Thirst.Get() >= 0f)
                        Player.Thirst.Set(Player.Thirst.Get() + item.GetPropertyValue("Thirst Change").RandomInt.RandomValue);
                }
                if (item.HasProperty("Hunger Change"))// set hunger value
                {
                    if (Player.Hunger.Get() < 100f && Player.Hunger.Get() >= 0f)
                        Player.Hunger.Set(Player.Hunger.Get() + item.GetPropertyValue("Hunger Change").RandomInt.RandomValue);
                }
                if (item.HasProperty("Health Change"))// set health value
                {
                    // Health goes through the ChangeHealth tryer instead of being assigned
                    // directly like thirst and hunger.
                    Player.ChangeHealth.Try(new HealthEventData (item.GetPropertyValue("Health Change").RandomInt.RandomValue));
                }

                // At this point m_LastConsumeTime still holds the previous consume, so a new sound
                // plays only after the previous clip's length has passed. This keeps consume
                // sounds from overlapping.
                if (item.HasProperty("Consume Sound") && Time.time - m_LastConsumeTime > m_LastConsumeSoundLength)
                {
                    AudioClip sound = item.GetPropertyValue("Consume Sound").Sound;
                    m_LastConsumeSoundLength = sound.length;
                    GameController.Audio.Play2D(sound);
                }
                            
                // Each successful consume removes exactly one unit from the stack.
                item.CurrentInStack -= 1;
                        
                m_LastConsumeTime = Time.time;
                return true;
            }
            return false;
        }
        private void On_PlayerHealthChanged(float delta)
        {
            RpgData.Health.Set(Player.Health.Current);
        }
        private void On_PlayerThirstChanged()
        {
            RpgData.Thirst.Set(Player.Thirst.Get());
        }
        private void On_PlayerStaminaChanged()
        {
            RpgData.Stamina.Set(Player.Stamina.Get());
        }
        private void On_PlayerHungerChanged()
        {
            RpgData.Hunger.Set(Player.Hunger.Get());
        }
        #endregion

        #region Equip
        /// <summary>
        /// The changed holder is ignored: defense is rebuilt from all cloth slots. For example,
        /// items with Defense 3 and 5 give 8, and empty slots or items without the property add
        /// nothing.
        /// </summary>
        private void On_EquipmentChanged(ItemHolder holder)
        {
            int def = 0;
            foreach (var holderItem in m_EquipmentHolders)
            {
                if (!holderItem.HasItem || !holderItem.CurrentItem.HasProperty("Defense")) continue;
                def += holderItem.CurrentItem.GetPropertyValue("Defense").Int.Current;
            }

            // Setting the value only when it differs avoids firing Defense listeners for no
            // change.
            if (Player.Defense.Get() != def)
                Player.Defense.Set(def);
        }
        #endregion

        #region Leveling/XP
        //Increasing Player's XP
        private bool Try_IncreaseXp(int xpToAdd)
        {
            float xpValue = xpToAdd;
            // The boost applies only to the outer call, because the carried-over remainder was
            // already boosted. For example, 40 XP with a factor of 2 adds 80.
            if (IsBoostOn() && !m_CarryingOver)
            {
                xpValue *= RpgData.BoostFactor.Get();
            }

            // Boosted values can be fractional and are rounded up. For example, 50 current plus 15
            // × 1.5 gives 72.5, which becomes 73.
            int pureValue = Mathf.CeilToInt(Player.XP.Get() + xpValue);

            Player.XP.Set(pureValue);

            var xpRequired = Player.XpForCurrentLevel;

            // XP beyond the requirement carries over by calling this method again (unboosted, as it
            // was boosted already), so one large gain can raise several levels. For example, 120 XP
            // against 100 required resets XP to 0 and then adds 20.
            if (Player.XP.Get() > xpRequired)
            {
                //Level UP!
                Player.Level.Set(Player.Level.Get() + AppModel.GameState.InGameConfig.PointsPerLevel);

                if (m_LevelUpSound)
                    GameController.Audio.Play2D(m_LevelUpSound, m_LevelUpVolume);

                AppModel.AnalyticsController.SetUserLevel(Player.Level.Get());

                // The comparison above is strict, so reaching exactly the required XP does not
                // level up.
                int exceedingPoints = Player.XP.Get() - xpRequired;
                Player.XP.Set(0);

                // The flag is raised only for the nested call and is cleared when that call
                // returns.
                m_CarryingOver = true;
                Player.IncreaseXp.Try(exceedingPoints);
                m_CarryingOver = false;
            }

            return true;
        }
        private bool IsBoostOn()
        {
            // The boost counts as active only while the current UTC time is earlier than the saved
            // expiry.
            return System.DateTime.UtcNow < RpgData.XpBoostExpiredDate;
        }

        /// <summary>
        /// Runs on every Level change, including the one made in Try_IncreaseXp.
        /// </summary>
        private void On_LevelUp()
        {
            // Full restore
            Player.Hunger.Set(100);
            Player.Thirst.Set(100);
            Player.Stamina.Set(100);
            // Health is restored to the current maximum, unlike the other vitals, which are set to
            // a fixed 100.
            Player.Health.Current = Player.Health.MaxHealth;
            
            // Award points
            var pointsPerLevel = Player.LearningPointsCurrentLevel;
            // add points for use
            RpgData.LearnPoints.Set(RpgData.LearnPoints.Get() + pointsPerLevel);
            // add points for all time
            RpgData.TotalLearnPoints.Set(RpgData.TotalLearnPoints.Get() + pointsPerLevel);
        }
        #endregion
        #endregion

        #region [Fields]
        private System.Collections.Generic.List<ItemHolder> m_EquipmentHolders;
        /// <summary>
        /// Set only around the nested carry-over call in Try_IncreaseXp.
        /// </summary>
        private bool m_CarryingOver;
        #endregion

        #region Consuming vars
        /// <summary>
        /// Starts at zero, so the first consume is limited only by Time.time being past the 0.1
        /// second cooldown.
        /// </summary>
        private float m_LastConsumeTime = 0f;
        private float m_LastConsumeSoundLength = 0f;
        #endregion
    }
}
