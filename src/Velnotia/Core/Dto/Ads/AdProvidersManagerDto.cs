/*
 * Maps the ad provider setup for each platform. For Android, iOS and WSA it holds the name of the
 * current provider and the list of providers. Each list starts empty, so a JSON key that is absent
 * leaves no providers. The platforms are kept apart only by JSON key, so a platform's current name
 * and its list must be read together. The JSON keys spell "iOS", while some property names spell
 * "iOs", so renaming a property is harmless but changing a JsonProperty string breaks reading
 * existing config.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velnotia.Core.Dto.Ads
{
    public class AdProvidersManagerDto
    {
        [JsonProperty("currentProviderAndroid")]
        private string _currentProviderAndroid;
        
        [JsonProperty("currentProvideriOS")]
        private string _currentProvideriOS;
        
        [JsonProperty("currentProviderWSA")]
        private string _currentProviderWSA;

        [JsonProperty("adProvidersAndroid")]
        private List<AdProviderDto> _adProvidersAndroid = new List<AdProviderDto>();
        
        [JsonProperty("adProvidersiOS")]
        private List<AdProviderDto> _adProvidersiOS = new List<AdProviderDto>();
        
        [JsonProperty("adProvidersWSA")]
        private List<AdProviderDto> _adProvidersWSA = new List<AdProviderDto>();


        [JsonIgnore]
        public string CurrentProviderAndroid
        {
            get => this._currentProviderAndroid;
            set => this._currentProviderAndroid = value;
        }

        [JsonIgnore]
        public string CurrentProvideriOS
        {
            get => this._currentProvideriOS;
            set => this._currentProvideriOS = value;
        }

        [JsonIgnore]
        public string CurrentProviderWSA
        {
            get => this._currentProviderWSA;
            set => this._currentProviderWSA = value;
        }

        [JsonIgnore]
        public List<AdProviderDto> AdProvidersAndroid
        {
            get => this._adProvidersAndroid;
            set => this._adProvidersAndroid = value;
        }

        /// <summary>
        /// The JSON key "adProvidersiOS" maps here even though the property is spelled "iOs".
        /// </summary>
        [JsonIgnore]
        public List<AdProviderDto> AdProvidersiOs
        {
            get => this._adProvidersiOS;
            set => this._adProvidersiOS = value;
        }

        [JsonIgnore]
        public List<AdProviderDto> AdProvidersWsa
        {
            get => this._adProvidersWSA;
            set => this._adProvidersWSA = value;
        }
    }
}
