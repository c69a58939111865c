using Newtonsoft.Json;

namespace Velnotia.Dto.Player
{
    /// <summary>
    /// How a vital refills: after a pause, at a speed per second.
    /// </summary>
    public class RegenerationDto
    {
        [JsonProperty("isEnabled")]
        private bool _isEnabled;

        [JsonProperty("pause")]
        private float _pause;

        [JsonProperty("speed")]
        private float _speed;

        [JsonIgnore]
        public bool IsEnabled { get => _isEnabled; set => _isEnabled = value; }

        [JsonIgnore]
        public float Pause { get => _pause; set => _pause = value; }

        [JsonIgnore]
        public float Speed { get => _speed; set => _speed = value; }
    }

    /// <summary>
    /// How a vital falls per second, and the damage it deals every period once empty.
    /// </summary>
    public class DepletionDto
    {
        [JsonProperty("depletionRate")]
        private float _depletionRate;

        [JsonProperty("damage")]
        private float _damage;

        [JsonProperty("damagePeriod")]
        private float _damagePeriod;

        [JsonIgnore]
        public float DepletionRate { get => _depletionRate; set => _depletionRate = value; }

        [JsonIgnore]
        public float Damage { get => _damage; set => _damage = value; }

        [JsonIgnore]
        public float DamagePeriod { get => _damagePeriod; set => _damagePeriod = value; }
    }
}
