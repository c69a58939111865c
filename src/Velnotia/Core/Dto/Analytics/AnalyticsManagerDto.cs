/*
 * Maps the analytics provider setup for each platform, in the same shape as the ad setup. For
 * Android, iOS and WSA it holds a current provider name and a list of providers, and each list
 * stays empty until JSON fills it. The JSON keys for the lists use the prefix "anProviders" and do
 * not match the field names. Renaming a field is harmless, but changing a JsonProperty string
 * stops existing config from being read.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velnotia.Core.Dto.Analytics
{
    public class AnalyticsManagerDto
        {
            [JsonProperty("currentProviderAndroid")]
            private string _currentProviderAndroid;
            
            [JsonProperty("currentProvideriOS")]
            private string _currentProvideriOS;
            
            [JsonProperty("currentProviderWSA")]
            private string _currentProviderWSA;

            /// <summary>
            /// The key prefix is "anProviders", not "analyticsProviders", and the string must match
            /// the config source exactly.
            /// </summary>
            [JsonProperty("anProvidersAndroid")]
            private List<AnalyticsProviderDto> _analyticsProvidersAndroid = new List<AnalyticsProviderDto>();
            
            [JsonProperty("anProvidersiOS")]
            private List<AnalyticsProviderDto> _analyticsProvidersiOs = new List<AnalyticsProviderDto>();
            
            [JsonProperty("anProvidersWSA")]
            private List<AnalyticsProviderDto> _analyticsProvidersWsa = new List<AnalyticsProviderDto>();

            [JsonIgnore]
            public string CurrentProviderAndroid
            {
                get => this._currentProviderAndroid;
                set => this._currentProviderAndroid = value;
            }

            /// <summary>
            /// Reads the "currentProvideriOS" key. The property is spelled "iOs", unlike the
            /// field's "iOS".
            /// </summary>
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
            public List<AnalyticsProviderDto> AnalyticsProvidersAndroid
            {
                get => this._analyticsProvidersAndroid;
                set => this._analyticsProvidersAndroid = value;
            }

            [JsonIgnore]
            public List<AnalyticsProviderDto> AnalyticsProvidersiOs
            {
                get => this._analyticsProvidersiOs;
                set => this._analyticsProvidersiOs = value;
            }

            [JsonIgnore]
            public List<AnalyticsProviderDto> AnalyticsProvidersWsa
            {
                get => this._analyticsProvidersWsa;
                set => this._analyticsProvidersWsa = value;
            }
        }
}
