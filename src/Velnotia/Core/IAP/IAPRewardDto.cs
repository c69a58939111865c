/*
 * Describes what a purchase grants as three independent kinds, each switched on by its own flag.
 * Coins come with an amount, an experience boost with a duration in seconds and a factor, and
 * resources as a list of simple items. The flags and amounts default to false and zero and the
 * item list to empty, so a reward whose JSON omits a kind leaves that kind off. Nothing here
 * checks that a flag and its values agree, so readers test the flag before using the amount.
 */
using System.Collections.Generic;
using Velnotia.Dto;
using Newtonsoft.Json;

namespace Velnotia.Core.IAP{
    public class IAPRewardDto
    {
        [JsonProperty("isCoins")]
        private bool isCoins = false;
        
        [JsonProperty("coins")]
        private int coins = 0;
        
        [JsonProperty("isExperienceBoost")]
        private bool isExperieceBoost = false;
        
        [JsonProperty("experienceBoostSeconds")]
        private int experieceBoostSeconds = 0;
        
        /// <summary>
        /// The only value without an explicit initializer; as a float field it still defaults to 0
        /// when the key is absent.
        /// </summary>
        [JsonProperty("experienceBoostFactor")]
        private float experieceBoostFactor;

        [JsonProperty("isResources")]
        private  bool isResources = false;
        
        [JsonProperty("rewardItems")]
        private List<SimpleItemDto> _resourceItems = new List<SimpleItemDto>();



        [JsonIgnore]
        public bool IsResources
        {
            get => this.isResources;
            set => this.isResources = value;
        }

        [JsonIgnore]
        public List<SimpleItemDto> ResourceItems
        {
            get => this._resourceItems;
            set => this._resourceItems = value;
        }

        [JsonIgnore]
        public bool IsCoins
        {
            get => this.isCoins;
            set => this.isCoins = value;
        }

        [JsonIgnore]
        public int Coins
        {
            get => this.coins;
            set => this.coins = value;
        }

        [JsonIgnore]
        public bool IsExperieceBoost
        {
            get => this.isExperieceBoost;
            set => this.isExperieceBoost = value;
        }

        [JsonIgnore]
        public int ExperieceBoostSeconds
        {
            get => this.experieceBoostSeconds;
            set => this.experieceBoostSeconds = value;
        }
        
        [JsonIgnore]
        public float ExperieceBoostFactor
        {
            get => this.experieceBoostFactor;
            set => this.experieceBoostFactor = value;
        }
    }
}
