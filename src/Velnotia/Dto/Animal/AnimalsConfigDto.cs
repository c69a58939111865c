/*
 * Holds the animal config parsed by Newtonsoft.Json. JSON keys bind to the private fields through
 * JsonProperty, and the public properties carry JsonIgnore, so each value is read and written once
 * under its field's key. Each animal has its combat stats and a reward list of SimpleItemChanceDto
 * entries.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Velnotia.Dto.Animal
{
    /// <summary>
    /// Animal stats and drop tables, looked up by the animal's name.
    /// </summary>
    public class AnimalsConfigDto
    {
        /// <summary>
        /// Lists start empty, so a config missing the key leaves an empty list rather than null.
        /// </summary>
        [JsonProperty("animals")]
        private List<AnimalDto> _animals = new List<AnimalDto>();

        [JsonIgnore]
        public List<AnimalDto> Animals { get => _animals; set => _animals = value; }

        /// <summary>
        /// Exact, case-sensitive match on Name; among duplicate names the first wins, and an
        /// unknown name returns null.
        /// </summary>
        public AnimalDto GetAnimalDto(string name) => _animals.FirstOrDefault(a => a.Name == name);
    }

    public class AnimalDto
    {
        [JsonProperty("name")]
        private string _name;

        [JsonProperty("maxHealth")]
        private float _maxHealth;

        [JsonProperty("resistance")]
        private float _resistance;

        [JsonProperty("hitDamage")]
        private float _hitDamage;

        [JsonProperty("maxAttackDistance")]
        private float _maxAttackDistance;

        [JsonProperty("reward")]
        private List<SimpleItemChanceDto> _reward = new List<SimpleItemChanceDto>();

        [JsonIgnore]
        public string Name { get => _name; set => _name = value; }

        [JsonIgnore]
        public float MaxHealth { get => _maxHealth; set => _maxHealth = value; }

        [JsonIgnore]
        public float Resistance { get => _resistance; set => _resistance = value; }

        [JsonIgnore]
        public float HitDamage { get => _hitDamage; set => _hitDamage = value; }

        [JsonIgnore]
        public float MaxAttackDistance { get => _maxAttackDistance; set => _maxAttackDistance = value; }

        [JsonIgnore]
        public List<SimpleItemChanceDto> Reward { get => _reward; set => _reward = value; }
    }
}
