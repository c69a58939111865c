/*
 * Maps the store section: the list of products, a pause in seconds tied to rewarded video, and one
 * boolean flag. GetItem finds a product by its game SKU.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Velnotia.Core.Dto.Store
{
    public class StoreDto
    {
        [JsonProperty("storeProducts")]
        private List<StoreItemDto> _storeItems = new List<StoreItemDto>();
        
        [JsonProperty("pauseWatchRewardedVideoSeconds")]
        private int _pauseSeconds;
        
        [JsonProperty("isObfuscation")]
        private bool _isObfuscation;
        
        /// <summary>
        /// Compares GameSku ordinally, so the match is case-sensitive, and returns the first hit.
        /// It returns null when nothing matches or the list is empty.
        /// </summary>
        public StoreItemDto GetItem(string gameSku)
        {
            return _storeItems.FirstOrDefault(
                x => string.Equals(x.GameSku, gameSku, System.StringComparison.Ordinal)
            );
        }
        
        /// <summary>
        /// The property has no setter, but it returns the live list, so callers can still add or
        /// remove products.
        /// </summary>
        [JsonIgnore]
        public List<StoreItemDto> Items => _storeItems;

        [JsonIgnore]
        public int PauseSeconds
        {
            get => this._pauseSeconds;
            set => this._pauseSeconds = value;
        }
        
        [JsonIgnore]
        public bool IsObfuscation
        {
            get => this._isObfuscation;
            set => this._isObfuscation = value;
        }

        public override string ToString()
        {
            return _storeItems.Aggregate("Store items: ", (current, t) => current + "\n" + t.ToString());
        }
    }
}
