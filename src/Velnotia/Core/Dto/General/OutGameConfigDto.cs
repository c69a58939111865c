/*
 * Maps app-level settings read from JSON: the API server, the bundle id and the Apple id. All
 * three are plain strings stored under the keys "apiServer", "bundleId" and "appleId" and exposed
 * through JsonIgnore properties.
 */
using Newtonsoft.Json;

namespace Velnotia.Core.Dto.General
{
    public class OutGameConfigDto
    {
        [JsonProperty("apiServer")]
        private string apiServer;

        [JsonProperty("bundleId")]
        private string bundleId;
        
        [JsonProperty("appleId")]
        private string appleId;

        [JsonIgnore]
        public string BundleId
        {
            get => this.bundleId;
            set => this.bundleId = value;
        }
        
        [JsonIgnore]
        public string ApiServer {
            get => this.apiServer;
            set => this.apiServer = value;
        }
        
        [JsonIgnore]
        public string AppleId
        {
            get => this.appleId;
            set => this.appleId = value;
        }
    }
}
