/*
 * Holds the mineable objects from JSON, each with a name, health, resistance and a reward list of
 * SimpleItemChanceDto entries. It uses the same private-field binding with JsonIgnore properties
 * as the other configs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velnotia.Dto.Mineable
{
    /// <summary>
    /// Mineable objects (rocks, trees, plants) with their health and drop tables.
    /// </summary>
    public class MineableConfigDto
    {
        /// <summary>
        /// Both lists start empty, so a missing key gives an empty list, never null; the config
        /// offers no lookup by name.
        /// </summary>
        [JsonProperty("mineables")]
        private List<MineableDto> _mineables = new List<MineableDto>();

        [JsonIgnore]
        public List<MineableDto> Mineables { get => _mineables; set => _mineables = value; }
    }

    public class MineableDto
    {
        [JsonProperty("name")]
        private string _name;

        [JsonProperty("health")]
        private float _health;

        [JsonProperty("resistance")]
        private float _resistance;

        [JsonProperty("reward")]
        private List<SimpleItemChanceDto> _reward = new List<SimpleItemChanceDto>();

        [JsonIgnore]
        public string Name { get => _name; set => _name = value; }

        [JsonIgnore]
        public float Health { get => _health; set => _health = value; }

        [JsonIgnore]
        public float Resistance { get => _resistance; set => _resistance = value; }

        [JsonIgnore]
        public List<SimpleItemChanceDto> Reward { get => _reward; set => _reward = value; }
    }
}
