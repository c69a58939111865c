using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velnotia.Core.Dto.Analytics
{
    /// <summary>
    /// Same per-platform layout as the advert manager, with keys prefixed "an".
    /// </summary>
    public class AnalyticsManagerDto
        {
            [JsonProperty("currentProviderAndroid")]
            private string _currentProviderAndroid;
            
            [JsonProperty("currentProvideriOS")]
            private string _currentProvideriOS;
            
            [JsonProperty("currentProviderWSA")]
            private string _currentProviderWSA;

            /// <summary>
            /// These keys begin with "anProviders", not "adProviders"; the config must use that
            /// spelling.
            /// </summary>
            [JsonProperty("anProvidersAndroid")]
            private List<AnalyticsProviderDto> _anProvidersAndroid = new List<AnalyticsProviderDto>();
            
            [JsonProperty("anProvidersiOS")]
            private List<AnalyticsProviderDto> _anProvidersiOs = new List<AnalyticsProviderDto>();
            
            [JsonProperty("anProvidersWSA")]
            private List<AnalyticsProviderDto> _anProvidersWsa = new List<AnalyticsProviderDto>();

            /// <summary>
            /// The property names use "iOs"/"Wsa" while the JSON keys keep "iOS"/"WSA".
            /// </summary>
            [JsonIgnore]
            public string CurrentProviderAndroid
            {
                get => this._currentProviderAndroid;
                set => this._currentProviderAndroid = value;
            }

            [JsonIgnore]
            public string CurrentProvideriOs
            {
                get => this._currentProvideriOS;
                set => this._currentProvideriOS = value;
            }

            [JsonIgnore]
            public string CurrentProviderWsa
            {
                get => this._currentProviderWSA;
                set => this._currentProviderWSA = value;
            }

            [JsonIgnore]
            public List<AnalyticsProviderDto> AnProvidersAndroid
            {
                get => this._anProvidersAndroid;
                set => this._anProvidersAndroid = value;
            }

            [JsonIgnore]
            public List<AnalyticsProviderDto> AnProvidersiOs
            {
                get => this._anProvidersiOs;
                set => this._anProvidersiOs = value;
            }

            [JsonIgnore]
            public List<AnalyticsProviderDto> AnProvidersWsa
            {
                get => this._anProvidersWsa;
                set => this._anProvidersWsa = value;
            }
        }
}
