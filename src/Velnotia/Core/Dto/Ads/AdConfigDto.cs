/*
 * Holds the JSON-mapped ad settings: the provider setup and a list of tags, each with a time
 * value. Lookups match tags by exact name. The enum overloads first turn an AdTags value into its
 * member name.
 */
using System.Collections.Generic;
using System.Linq;
using Velnotia.Core.Ads;
using Newtonsoft.Json;

namespace Velnotia.Core.Dto.Ads
{
    public class AdConfigDto
    {
        [JsonProperty("providersManager")]
        private AdProvidersManagerDto _providersManager;
        
        [JsonProperty("enabledAdsTags")]
        private List<TagDto> _enabledAdTags = new List<TagDto>();


        [JsonIgnore]
        public List<TagDto> EnabledAdTags
        {
            get => this._enabledAdTags;
            set => this._enabledAdTags = value;
        }

        [JsonIgnore]
        public AdProvidersManagerDto ProvidersManager
        {
            get => this._providersManager;
            set => this._providersManager = value;
        }

        /// <summary>
        /// A tag counts as enabled only if some entry has exactly that name. An empty list enables
        /// no tag.
        /// </summary>
        public bool IsTagEnabled(string tag)
        {
            return this._enabledAdTags.FirstOrDefault(x => x.TagName == tag) != null;
        }

        public bool IsTagEnabled(AdTags tag)
        {
            var strTag = tag.ToString();
            return IsTagEnabled(strTag);
        }

        /// <summary>
        /// Precondition: the tag must be present, as IsTagEnabled reports. The method reads Time
        /// from the first entry whose name matches.
        /// </summary>
        public int GetTimeForTag(AdTags tag)
        {
            var strTag = tag.ToString();
            return _enabledAdTags.FirstOrDefault(x => x.TagName == strTag).Time;
        }
    }
}
