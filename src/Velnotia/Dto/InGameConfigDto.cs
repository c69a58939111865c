/*
 * Holds the game-rule values parsed from JSON into private fields, each exposed through a
 * JsonIgnore property so it serializes only under its own key. A key missing from the JSON keeps
 * the field's default: zero, false or an empty list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velnotia.Dto
{
    /// <summary>
    /// Game rules from the config. XpPerLevel and LearningPoints are parallel per-level lists.
    /// </summary>
    public class InGameConfigDto
    {
        [JsonProperty("pointsPerLevel")]
        private int _pointsPerLevel;

        /// <summary>
        /// Both lists start empty, so reading an index past the configured entries throws rather
        /// than giving zero.
        /// </summary>
        [JsonProperty("xpPerLevel")]
        private List<int> _xpPerLevel = new List<int>();

        [JsonProperty("learningPoints")]
        private List<int> _learningPoints = new List<int>();

        /// <summary>
        /// The coin price that CraftingUIController charges to finish a running craft at once.
        /// </summary>
        [JsonProperty("priceToSkipCrafting")]
        private int _priceToSkipCrafting;

        [JsonProperty("isShowMoreApps")]
        private bool _isShowMoreApps;

        [JsonProperty("rateUsLevel")]
        private int _rateUsLevel;

        [JsonProperty("magicRespawnPrice")]
        private int _magicRespawnPrice;

        [JsonIgnore]
        public int PointsPerLevel { get => _pointsPerLevel; set => _pointsPerLevel = value; }

        [JsonIgnore]
        public List<int> XpPerLevel { get => _xpPerLevel; set => _xpPerLevel = value; }

        [JsonIgnore]
        public List<int> LearningPoints { get => _learningPoints; set => _learningPoints = value; }

        [JsonIgnore]
        public int PriceToSkipCrafting { get => _priceToSkipCrafting; set => _priceToSkipCrafting = value; }

        [JsonIgnore]
        public bool IsShowMoreApps { get => _isShowMoreApps; set => _isShowMoreApps = value; }

        [JsonIgnore]
        public int RateUsLevel { get => _rateUsLevel; set => _rateUsLevel = value; }

        [JsonIgnore]
        public int MagicRespawnPrice { get => _magicRespawnPrice; set => _magicRespawnPrice = value; }
    }
}
