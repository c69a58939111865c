/*
 * Maps one store product from JSON. It holds the game SKU, the SKUs for the Apple, Android and
 * Windows stores, the product type, an active flag, an icon name, text keys for the title and
 * description, and the reward it grants. The type is stored as a string and parsed into Unity
 * IAP's ProductType on every read, so the JSON value must name a ProductType member exactly.
 * WindowsStoreSku has no setter, so only JSON can set it.
 */
using Velnotia.Core.IAP;
using Newtonsoft.Json;
using UnityEngine.Purchasing;

namespace Velnotia.Core.Dto.Store
{
    public class StoreItemDto
    {
        [JsonProperty("gameSku")]
        private string _gameSku;

        [JsonProperty("type")]
        private string _type;
        
        [JsonProperty("isActive")]
        private bool _isActive;
        
        [JsonProperty("icon")]
        private string _iconName;
        
        [JsonProperty("appStoreSku")]
        private string _appStoreSku;
        
        [JsonProperty("androidStoreSku")]
        private string _androidStoreSku;
        
        [JsonProperty("windowsStoreSku")]
        private string _windowsStoreSku;
        
        [JsonProperty("titleKey")]
        private string _titleKey;
        
        [JsonProperty("descKey")]
        private string _descKey;
      
        /// <summary>
        /// The nested reward stays null when the JSON omits this key, since the field has no
        /// initializer.
        /// </summary>
        [JsonProperty("reward")]
        private IAPRewardDto _reward;
        
        /// <summary>
        /// Enum.Parse is case-sensitive here. For example, "Consumable" parses, while an unknown
        /// name or a null type string throws.
        /// </summary>
        [JsonIgnore]
        public ProductType ProductType
        {
            get => (ProductType) System.Enum.Parse(typeof(ProductType), this._type);
            // Stores the enum member name, the same form the getter parses back.
            set => this._type = value.ToString();
        }

        [JsonIgnore]
        public string GameSku
        {
            get => this._gameSku;
            set => this._gameSku = value;
        }

        [JsonIgnore]
        public bool IsActive
        {
            get => this._isActive;
            set => this._isActive = value;
        }
        
        [JsonIgnore]
        public string IconName
        {
            get => this._iconName;
            set => this._iconName = value;
        }

        [JsonIgnore]
        public string AppStoreSku
        {
            get => this._appStoreSku;
            set => this._appStoreSku = value;
        }
        
        [JsonIgnore]
        public string AndroidStoreSku
        {
            get => this._androidStoreSku;
            set => this._androidStoreSku = value;
        }
        
        [JsonIgnore]
        public string WindowsStoreSku => this._windowsStoreSku;

        [JsonIgnore]
        public string TitleKey
        {
            get => this._titleKey;
            set => this._titleKey = value;
        }

        [JsonIgnore]
        public string DescKey
        {
            get => this._descKey;
            set => this._descKey = value;
        }
        
        [JsonIgnore]
        public IAPRewardDto Reward
        {
            get => this._reward;
            set => this._reward = value;
        }

        /// <summary>
        /// Reads ProductType, so this throws for a type string that does not parse. Reward is
        /// appended through its default ToString.
        /// </summary>
        public override string ToString()
        {
            return "Product type: " + ProductType + ", game sku; " + GameSku + ", apple store id: " + AppStoreSku +
                   ", android store id: " + AndroidStoreSku + ", windows id: " + WindowsStoreSku + ", iconName: " + this.IconName +
                   ", active: " + IsActive + ", reward: " + Reward;
        }
    }
}
