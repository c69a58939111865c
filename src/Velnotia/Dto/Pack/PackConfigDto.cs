/*
 * Maps the packs section of the JSON config. Newtonsoft reads and writes the private fields under
 * their camel-case keys, while the public properties are marked JsonIgnore so each value appears
 * once. Lookups go through GetPack, which scans the list by exact name.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Velnotia.Dto.Pack
{
    /// <summary>
    /// The packs a player can open; a pack's name is used as an item name in the inbox and the store rewards.
    /// </summary>
    public class PackConfigDto
    {
        /// <summary>
        /// Starts as an empty list, so a config without a "packs" key leaves lookups returning null
        /// or false instead of throwing.
        /// </summary>
        [JsonProperty("packs")]
        private List<PackDto> _packs = new List<PackDto>();

        /// <summary>
        /// Without JsonIgnore this property would also be written as a second "Packs" key next to
        /// "packs".
        /// </summary>
        [JsonIgnore]
        public List<PackDto> Packs { get => _packs; set => _packs = value; }

        public bool IsPack(string name) => GetPack(name) != null;

        /// <summary>
        /// The string comparison is ordinal and case-sensitive. With duplicate names the earlier
        /// pack in the list wins, and an unknown name gives null.
        /// </summary>
        public PackDto GetPack(string name) => _packs.FirstOrDefault(p => p.Name == name);
    }

    /// <summary>
    /// A pack gives one common item and, by chance (0 to 1), a rare, a very rare and an extremely rare one.
    /// </summary>
    public class PackDto
    {
        [JsonProperty("name")]
        private string _name;

        /// <summary>
        /// Each tier list starts empty, so a pack whose JSON omits a tier has nothing in it.
        /// </summary>
        [JsonProperty("commonItems")]
        private List<SimpleItemDto> _commonItems = new List<SimpleItemDto>();

        [JsonProperty("rareItems")]
        private List<SimpleItemDto> _rareItems = new List<SimpleItemDto>();

        [JsonProperty("veryRareItems")]
        private List<SimpleItemDto> _veryRareItems = new List<SimpleItemDto>();

        [JsonProperty("extremelyRareItems")]
        private List<SimpleItemDto> _extremelyRareItems = new List<SimpleItemDto>();

        /// <summary>
        /// A chance whose key is missing from the JSON stays at the float default of 0.
        /// </summary>
        [JsonProperty("rareChance")]
        private float _rareChance;

        [JsonProperty("veryRareChance")]
        private float _veryRareChance;

        [JsonProperty("extremelyRareChance")]
        private float _extremelyRareChance;

        [JsonIgnore]
        public string Name { get => _name; set => _name = value; }

        [JsonIgnore]
        public List<SimpleItemDto> CommonItems { get => _commonItems; set => _commonItems = value; }

        [JsonIgnore]
        public List<SimpleItemDto> RareItems { get => _rareItems; set => _rareItems = value; }

        [JsonIgnore]
        public List<SimpleItemDto> VeryRareItems { get => _veryRareItems; set => _veryRareItems = value; }

        [JsonIgnore]
        public List<SimpleItemDto> ExtremelyRareItems { get => _extremelyRareItems; set => _extremelyRareItems = value; }

        [JsonIgnore]
        public float RareChance { get => _rareChance; set => _rareChance = value; }

        [JsonIgnore]
        public float VeryRareChance { get => _veryRareChance; set => _veryRareChance = value; }

        [JsonIgnore]
        public float ExtremelyRareChance { get => _extremelyRareChance; set => _extremelyRareChance = value; }
    }
}
