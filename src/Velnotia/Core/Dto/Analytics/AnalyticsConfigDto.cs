/*
 * Wraps the analytics provider setup under the JSON key "providersManager", the same key the ad
 * config uses for its own setup.
 */
using Newtonsoft.Json;

namespace Velnotia.Core.Dto.Analytics
{
    public class AnalyticsConfigDto
    {
        [JsonProperty("providersManager")]
        private AnalyticsManagerDto _providersManager;

        [JsonIgnore]
        public AnalyticsManagerDto ProvidersManager
        {
            get => this._providersManager;
            set => this._providersManager = value;
        }
    }
}
