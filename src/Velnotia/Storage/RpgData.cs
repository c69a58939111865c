/*
 * Holds the player's saved progress and settings as static members over LocalStorage. Flags and
 * dates are properties that read and write their key on every access. Counters and stats are
 * PersistedValue fields that load once, when the class is first used, and save on each change.
 * Health, stamina, hunger and thirst use ImprecisePersistedValue so small changes are not written
 * each time, and blueprint knowledge is one bool key per blueprint name.
 */
using System;
using Velnotia.Core.Utils;
using UltimateSurvival;
using UnityEngine;

namespace Velnotia.Storage
{
    /// <summary>
    /// Game conditions that the user has earned, storage at device.
    /// </summary>
    public static class RpgData
    {
        public static bool IsLanguageSetted
        {
            get => LocalStorage.GetBool("velnotia_is_language_setted");
            set => LocalStorage.SetBool("velnotia_is_language_setted", value);
        }

        public static PersistedValue<string> Name => _name;

        public static bool IsFirstTime
        {
            // A missing key reads true, so a fresh install counts as a first run until
            // StartConfigController clears it.
            get => LocalStorage.GetBool("velnotia_is_first_time_in_game", true);
            set => LocalStorage.SetBool("velnotia_is_first_time_in_game", value);
        }

        public static bool ShowTutorial
        {
            // Defaults to true, so the tutorial shows until something sets this to false.
            get => LocalStorage.GetBool("velnotia_show_tutorial", true);
            set => LocalStorage.SetBool("velnotia_show_tutorial", value);
        }

        public static bool IsPlayerMale
        {
            get
            {
                // Cached after the first read; the setter updates storage and cache together, so
                // the cache stays in step as long as writes go through this property.
                _isPlayerMale ??= LocalStorage.GetBool("velnotia_is_player_male");
                return _isPlayerMale.Value;
            }
            set
            {
                LocalStorage.SetBool("velnotia_is_player_male", value);
                _isPlayerMale = value;
            }
        }

        private static bool? _isPlayerMale = null;


        public static bool IsGameRated
        {
            get => LocalStorage.GetBool("velnotia_is_rated");
            set => LocalStorage.SetBool("velnotia_is_rated", value);
        }


        private static readonly PersistedValue<bool> _isWearingBackPack = new PersistedValue<bool>("velnotia_isWearingBag");
        /// <summary>
        /// Aim assist is on unless false has been stored.
        /// </summary>
        private static readonly PersistedValue<bool> _useAimAssist = new PersistedValue<bool>("velnotia_aim_assist", true);

        /// <summary>
        /// Whether the player has given consent to data collection.
        /// </summary>
        private static readonly PersistedValue<bool> _isConsentConfirmed = new PersistedValue<bool>("velnotia_consent", true);


        public static PersistedValue<int> XP => _xp;

        public static DateTime XpBoostExpiredDate
        {
            get
            {
                // With no stored date the current UTC time is returned, so a missing boost reads
                // as ending now.
                var date = LocalStorage.GetDouble("velnotia_player_xp_boost_expired_date",
                    TimeUtils.ToEpochSeconds(DateTime.UtcNow));
                return TimeUtils.FromEpochSeconds(date);
            }
            set
            {
                var dbl = TimeUtils.ToEpochSeconds(value);
                LocalStorage.SetDouble("velnotia_player_xp_boost_expired_date", dbl);
            }
        }

        public static DateTime NextTimeChangeName
        {
            get
            {
                // Same fallback as the boost date: a missing key reads as the present moment.
                var date = LocalStorage.GetDouble("velnotia_player_next_time_change_name",
                    TimeUtils.ToEpochSeconds(DateTime.UtcNow));
                return TimeUtils.FromEpochSeconds(date);
            }
            set
            {
                var dbl = TimeUtils.ToEpochSeconds(value);
                LocalStorage.SetDouble("velnotia_player_next_time_change_name", dbl);
            }
        }

        public static PersistedValue<DateTime> LastDead => _lastDead;

        public static PersistedValue<int> PlayerLevel => _playerLevel;
        public static PersistedValue<int> LearnPoints => _learnPoints;
        public static PersistedValue<int> TotalLearnPoints => _totalLearnPoints;

        public static PersistedValue<float> BoostFactor => _boostFactor;
        public static PersistedValue<float> HitscanMasterity => _hitscanMasterity;
        public static PersistedValue<float> ProjectileMasterity => _projectileMasterity;
        public static PersistedValue<float> ControlsSensitivity => _controlsSensitivity;
        public static PersistedValue<bool> Consent => _isConsentConfirmed;

        public static PersistedValue<bool> IsWearingBackPack => _isWearingBackPack;

        public static PersistedValue<bool> UseAimAssist => _useAimAssist;

        /// <summary>
        /// Static fields initialize in declaration order on first use of the class; the properties
        /// above read them only when called, so being declared later does no harm.
        /// </summary>
        private static readonly PersistedValue<int> _playerLevel = new PersistedValue<int>("velnotia_playerLevel", 1);
        private static readonly PersistedValue<int> _learnPoints = new PersistedValue<int>("velnotia_Learn_points");
        private static readonly PersistedValue<int> _totalLearnPoints = new PersistedValue<int>("velnotia_Total_learn_points");


        public static bool IsLearned(string blueprintName)
        {
            // Each blueprint has its own key built from its name, so learning Axe stores
            // velnotia_blueprints_Axe as true.
            var key = "velnotia_blueprints_" + blueprintName;
            return LocalStorage.GetBool(key);
        }

        public static void LearnBlueprint(string blueprintName)
        {
            var key = "velnotia_blueprints_" + blueprintName;
            LocalStorage.SetBool(key, true);
        }

        public static void UnlearnBlueprint(string blueprintName)
        {
            var key = "velnotia_blueprints_" + blueprintName;
            // Writes false rather than deleting the key; IsLearned reads a missing key and false
            // the same way.
            LocalStorage.SetBool(key, false);
        }

        /// <summary>
        /// Vitals start at 100 when nothing is stored; the fields have the base type, but Set and
        /// OnChangeValue dispatch to the imprecise overrides.
        /// </summary>
        private static readonly PersistedValue<float> _health = new ImprecisePersistedValue("velnotia_player_health", 100f);
        private static readonly PersistedValue<float> _stamina = new ImprecisePersistedValue("velnotia_player_stamina", 100f);
        private static readonly PersistedValue<float> _hunger = new ImprecisePersistedValue("velnotia_player_hunger", 100f);
        private static readonly PersistedValue<float> _thirst = new ImprecisePersistedValue("velnotia_player_thirst", 100f);

        public static PersistedValue<float> Health => _health;
        public static PersistedValue<float> Stamina => _stamina;
        public static PersistedValue<float> Hunger => _hunger;
        public static PersistedValue<float> Thirst => _thirst;

        private static readonly PersistedValue<int> _xp = new PersistedValue<int>("velnotia_player_xp", 0);
        private static readonly PersistedValue<float> _boostFactor = new PersistedValue<float>("velnotia_player_xp_boost_factor", 1f);
        private static readonly PersistedValue<float> _hitscanMasterity = new PersistedValue<float>("velnotia_player_hitscan_masterity", 0f);
        private static readonly PersistedValue<float> _projectileMasterity = new PersistedValue<float>("velnotia_player_projectile_masterity", 0f);
        private static readonly PersistedValue<float> _controlsSensitivity = new PersistedValue<float>("velnotia_player_controls_sens", 0.5f);
        /// <summary>
        /// A new player starts with 100 coins; like the other defaults, this is stored only once
        /// Coins changes.
        /// </summary>
        private static readonly PersistedValue<int> _coins = new PersistedValue<int>("velnotia_player_coins", 100);
        public static PersistedValue<int> Coins => _coins;


        /// <summary>
        /// With no stored time, LastDead reads as TimeUtils.Epoch; the value is saved as epoch
        /// seconds through SetPOD.
        /// </summary>
        private static readonly PersistedValue<DateTime> _lastDead =
            new PersistedValue<DateTime>("velnotia_player_last_dead", TimeUtils.Epoch);

        /// <summary>
        /// Random.Range with ints excludes the upper bound, so the suffix runs from 123245 to
        /// 1234566. Construction alone does not store the default, so a new random name is drawn on
        /// each run until Name is set.
        /// </summary>
        private static readonly PersistedValue<string> _name = new PersistedValue<string>("velnotia_player_name",
            "player" + UnityEngine.Random.Range(123245, 1234567));
    }
}
