/*
 * Maps one ad tag from JSON: its name, which AdConfigDto matches against AdTags member names, and
 * an integer time that GetTimeForTag returns.
 */
using Newtonsoft.Json;

namespace Velnotia.Core.Dto.Ads
{
    public class TagDto
    {
        [JsonProperty("name")]
        private string _tagName;
        
        [JsonProperty("time")]
        private int _time;

        [JsonIgnore]
        public string TagName
        {
            get => this._tagName;
            set => this._tagName = value;
        }

        [JsonIgnore]
        public int Time
        {
            get => this._time;
            set => this._time = value;
        }
    }
}
