/*
 * Maps one ad identifier entry from JSON: a name, an identifier, and the unit ids for rewarded and
 * interstitial ads. The private fields carry the JSON names and the public properties are marked
 * JsonIgnore, so each value is read and written only once, under its field's key.
 */
using Newtonsoft.Json;

namespace Velnotia.Core.Dto.Ads
{
    public class AdIdentifierDto
    {
        [JsonProperty("name")]
        private string _name;
        
        [JsonProperty("identifier")]
        private string _identifier;
        
        [JsonProperty("rewardedUnitId")]
        private string _rewardedUnitId;
        
        [JsonProperty("interstitialUnitId")]
        private string _interstitialUnitId;

        [JsonIgnore]
        public string Name
        {
            get => this._name;
            set => this._name = value;
        }

        [JsonIgnore]
        public string Identifier
        {
            get => this._identifier;
            set => this._identifier = value;
        }

        [JsonIgnore]
        public string RewardedUnitId
        {
            get => this._rewardedUnitId;
            set => this._rewardedUnitId = value;
        }

        [JsonIgnore]
        public string InterstitialUnitId
        {
            get => this._interstitialUnitId;
            set => this._interstitialUnitId = value;
        }

        /// <summary>
        /// Prints only the name and identifier and leaves out both unit ids.
        /// </summary>
        public override string ToString()
        {
            return $"Ad identifier name: {this.Name}, identifier: {this.Identifier}";
        }
    }
}
