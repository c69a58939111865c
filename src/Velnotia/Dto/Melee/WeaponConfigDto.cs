/*
 * Holds three weapon configs parsed from JSON: melee, thrown or launched, and hitscan, each a list
 * of setups carrying a name field. Every setup binds JSON keys to private fields and exposes them
 * through JsonIgnore properties, so a value is serialized once under its own key. No container
 * offers a lookup; callers walk the list, which keeps the JSON's order and any duplicate names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velnotia.Dto.Melee
{
    /// <summary>
    /// Melee weapons by name.
    /// </summary>
    public class MeleeConfigDto
    {
        /// <summary>
        /// Starts empty, so a config without the "melees" key gives an empty list rather than null;
        /// the same holds for the spear and hitscan lists.
        /// </summary>
        [JsonProperty("melees")]
        private List<MeleeSetupDto> _melees = new List<MeleeSetupDto>();

        [JsonIgnore]
        public List<MeleeSetupDto> Melees { get => _melees; set => _melees = value; }
    }

    /// <summary>
    /// One melee weapon's reach, attack interval, hit damage and impact force; the damage is an int
    /// while the other values are floats.
    /// </summary>
    public class MeleeSetupDto
    {
        [JsonProperty("name")]
        private string _name;

        [JsonProperty("maxReach")]
        private float _maxReach;

        [JsonProperty("timeBetweenAttacks")]
        private float _timeBetweenAttacks;

        [JsonProperty("damagePerHit")]
        private int _damagePerHit;

        [JsonProperty("impactForce")]
        private float _impactForce;

        [JsonIgnore]
        public string Name { get => _name; set => _name = value; }

        [JsonIgnore]
        public float MaxReach { get => _maxReach; set => _maxReach = value; }

        [JsonIgnore]
        public float TimeBetweenAttacks { get => _timeBetweenAttacks; set => _timeBetweenAttacks = value; }

        [JsonIgnore]
        public int DamagePerHit { get => _damagePerHit; set => _damagePerHit = value; }

        [JsonIgnore]
        public float ImpactForce { get => _impactForce; set => _impactForce = value; }
    }

    /// <summary>
    /// Thrown and launched weapons by name.
    /// </summary>
    public class SpearConfigDto
    {
        [JsonProperty("spears")]
        private List<SpearSetupDto> _spears = new List<SpearSetupDto>();

        [JsonIgnore]
        public List<SpearSetupDto> Spears { get => _spears; set => _spears = value; }
    }

    /// <summary>
    /// One thrown or launched weapon. MasterityPerLaunch and the MaxMasterity cap value are only
    /// stored here; nothing in this class applies either one.
    /// </summary>
    public class SpearSetupDto
    {
        [JsonProperty("name")]
        private string _name;

        [JsonProperty("maxReach")]
        private float _maxReach;

        [JsonProperty("spawnDelay")]
        private float _spawnDelay;

        /// <summary>
        /// An int, unlike the float reach, delay and speed values.
        /// </summary>
        [JsonProperty("damagePerLaunch")]
        private int _damagePerLaunch;

        [JsonProperty("maxMasterity")]
        private float _maxMasterity;

        [JsonProperty("masterityPerLaunch")]
        private float _masterityPerLaunch;

        [JsonProperty("launchSpeed")]
        private float _launchSpeed;

        [JsonIgnore]
        public string Name { get => _name; set => _name = value; }

        [JsonIgnore]
        public float MaxReach { get => _maxReach; set => _maxReach = value; }

        [JsonIgnore]
        public float SpawnDelay { get => _spawnDelay; set => _spawnDelay = value; }

        [JsonIgnore]
        public int DamagePerLaunch { get => _damagePerLaunch; set => _damagePerLaunch = value; }

        [JsonIgnore]
        public float MaxMasterity { get => _maxMasterity; set => _maxMasterity = value; }

        [JsonIgnore]
        public float MasterityPerLaunch { get => _masterityPerLaunch; set => _masterityPerLaunch = value; }

        [JsonIgnore]
        public float LaunchSpeed { get => _launchSpeed; set => _launchSpeed = value; }
    }

    /// <summary>
    /// Hitscan (firearm) weapons by name.
    /// </summary>
    public class HitscanConfigDto
    {
        [JsonProperty("hitscans")]
        private List<HitscanSetupDto> _hitscans = new List<HitscanSetupDto>();

        [JsonIgnore]
        public List<HitscanSetupDto> Hitscans { get => _hitscans; set => _hitscans = value; }
    }

    /// <summary>
    /// One hitscan weapon. NormalSpread and AimSpread are two independent values, and like the
    /// masterity pair they are only stored, with no rule tying one to the other.
    /// </summary>
    public class HitscanSetupDto
    {
        [JsonProperty("name")]
        private string _name;

        [JsonProperty("maxReach")]
        private float _maxReach;

        [JsonProperty("masterityPerShot")]
        private float _masterityPerShot;

        [JsonProperty("maxMasterity")]
        private float _maxMasterity;

        [JsonProperty("damagePerShot")]
        private int _damagePerShot;

        [JsonProperty("normalSpread")]
        private float _normalSpread;

        [JsonProperty("aimSpread")]
        private float _aimSpread;

        [JsonIgnore]
        public string Name { get => _name; set => _name = value; }

        [JsonIgnore]
        public float MaxReach { get => _maxReach; set => _maxReach = value; }

        [JsonIgnore]
        public float MasterityPerShot { get => _masterityPerShot; set => _masterityPerShot = value; }

        [JsonIgnore]
        public float MaxMasterity { get => _maxMasterity; set => _maxMasterity = value; }

        [JsonIgnore]
        public int DamagePerShot { get => _damagePerShot; set => _damagePerShot = value; }

        [JsonIgnore]
        public float NormalSpread { get => _normalSpread; set => _normalSpread = value; }

        [JsonIgnore]
        public float AimSpread { get => _aimSpread; set => _aimSpread = value; }
    }
}
