/*
 * Holds the player's vitals config from JSON: maximum health, stamina depletion speed, and
 * regeneration or depletion settings for health, stamina, hunger and thirst. Values bind to
 * private fields through JsonProperty and are exposed through JsonIgnore properties.
 */
using Velnotia.Dto.Player;
using Newtonsoft.Json;

namespace Velnotia.Dto
{
    /// <summary>
    /// The player's health and the rates of its vitals.
    /// </summary>
    public class PlayerConfigDto
    {
        [JsonProperty("maxHealth")]
        private float _maxHealth;

        [JsonProperty("staminaDepletionSpeed")]
        private float _staminaDepletionSpeed;

        /// <summary>
        /// The nested settings objects are created up front, so a JSON without one of these keys
        /// leaves a default object instead of null, and callers can read it without a check.
        /// </summary>
        [JsonProperty("healthRegeneration")]
        private RegenerationDto _healthRegeneration = new RegenerationDto();

        [JsonProperty("staminaRegeneration")]
        private RegenerationDto _staminaRegeneration = new RegenerationDto();

        [JsonProperty("hungerDepletion")]
        private DepletionDto _hungerDepletion = new DepletionDto();

        [JsonProperty("thirstDepletion")]
        private DepletionDto _thirstDepletion = new DepletionDto();

        [JsonIgnore]
        public float MaxHealth { get => _maxHealth; set => _maxHealth = value; }

        [JsonIgnore]
        public float StaminaDepletionSpeed { get => _staminaDepletionSpeed; set => _staminaDepletionSpeed = value; }

        [JsonIgnore]
        public RegenerationDto HealthRegeneration { get => _healthRegeneration; set => _healthRegeneration = value; }

        [JsonIgnore]
        public RegenerationDto StaminaRegeneration { get => _staminaRegeneration; set => _staminaRegeneration = value; }

        [JsonIgnore]
        public DepletionDto HungerDepletion { get => _hungerDepletion; set => _hungerDepletion = value; }

        [JsonIgnore]
        public DepletionDto ThirstDepletion { get => _thirstDepletion; set => _thirstDepletion = value; }
    }
}
