/*
 * Maps one analytics provider from JSON as a name plus a single key and value string pair. Each is
 * stored in a private field under its JSON key and exposed through a JsonIgnore property.
 */
using Newtonsoft.Json;

namespace Velnotia.Core.Dto.Analytics
{
    public class AnalyticsProviderDto
    {
        [JsonProperty("name")]
        private string _name;
        
        [JsonProperty("key")]
        private string _key;
        
        [JsonProperty("value")]
        private string _value;

        [JsonIgnore]
        public string Name
        {
            get => this._name;
            set => this._name = value;
        }

        [JsonIgnore]
        public string Key
        {
            get => this._key;
            set => this._key = value;
        }

        [JsonIgnore]
        public string Value
        {
            get => this._value;
            set => this._value = value;
        }
    }
}
