/*
 * Root object of the game's JSON state. It groups the store, out-game, in-game, player, melee,
 * spear, hitscan, animal, mineable, start, pack, ad and analytics settings, each under its own
 * key. Every section is created in its field initializer, so a document that omits a key still
 * yields an empty section rather than null. The public properties are marked JsonIgnore and only
 * forward to the private fields, so the serializer handles each section once, under the field's
 * JsonProperty name. Setting a property swaps the whole section object, and any other holder of
 * the old object keeps the old one.
 */
using Velnotia.Core.Dto.Analytics;
using Velnotia.Core.Dto.Ads;
using Velnotia.Core.Dto.Store;
using Velnotia.Dto;
using Velnotia.Dto.Animal;
using Velnotia.Dto.Melee;
using Velnotia.Dto.Mineable;
using Velnotia.Dto.Pack;
using Newtonsoft.Json;

namespace Velnotia.Core.Dto.General
{
    public class GameStateDto
    {        
        /// <summary>
        /// The store section uses the key "store", while its property is named StoreDto.
        /// </summary>
        [JsonProperty("store")]    
        private StoreDto _storeDto = new StoreDto();
        
        [JsonProperty("outGameConfig")]        
        private OutGameConfigDto _outGameConfig = new OutGameConfigDto();
        
        [JsonProperty("inGameConfig")]        
        private InGameConfigDto _inGameConfig = new InGameConfigDto();
        
        [JsonProperty("playerConfig")]        
        private PlayerConfigDto _playerConfig = new PlayerConfigDto();
        
        /// <summary>
        /// The key "meleeConfig" is singular, while the field and property are plural.
        /// </summary>
        [JsonProperty("meleeConfig")]        
        private MeleeConfigDto _meleesConfig = new MeleeConfigDto();
        
        /// <summary>
        /// The key "spearsConfig" is plural, while its neighbour "meleeConfig" is not. Each string
        /// must match the config source exactly.
        /// </summary>
        [JsonProperty("spearsConfig")]
        private SpearConfigDto _spearsConfig = new SpearConfigDto();
        
        [JsonProperty("hitscanConfig")]        
        private HitscanConfigDto _hitscansConfig = new HitscanConfigDto();
        
        [JsonProperty("animalsConfig")]        
        private AnimalsConfigDto _animalsConfig = new AnimalsConfigDto();
        
        [JsonProperty("mineableConfig")]        
        private MineableConfigDto _mineableConfig = new MineableConfigDto();
        
        /// <summary>
        /// The start settings key is "startConfig", while the property keeps the Dto suffix, as
        /// StoreDto does.
        /// </summary>
        [JsonProperty("startConfig")]
        private StartConfigDto _startConfigDto = new StartConfigDto();
        
        [JsonProperty("packsConfig")]        
        private PackConfigDto _packConfig = new PackConfigDto();
        
        [JsonProperty("adConfig")]        
        private AdConfigDto _adConfig = new AdConfigDto();
        
        [JsonProperty("analyticsConfig")]
        private AnalyticsConfigDto _analyticsConfig  = new AnalyticsConfigDto();


        /// <summary>
        /// Assigning here replaces the whole store section, including its product list.
        /// </summary>
        [JsonIgnore]
        public StoreDto StoreDto
        {
            get => this._storeDto;
            set => this._storeDto = value;
        }

        [JsonIgnore]
        public OutGameConfigDto OutGameConfig
        {
            get => this._outGameConfig;
            set => this._outGameConfig = value;
        }

        [JsonIgnore]
        public InGameConfigDto InGameConfig
        {
            get => this._inGameConfig;
            set => this._inGameConfig = value;
        }

        [JsonIgnore]
        public PlayerConfigDto PlayerConfig
        {
            get => this._playerConfig;
            set => this._playerConfig = value;
        }

        [JsonIgnore]
        public MeleeConfigDto MeleesConfig
        {
            get => this._meleesConfig;
            set => this._meleesConfig = value;
        }

        [JsonIgnore]
        public SpearConfigDto SpearsConfig
        {
            get => this._spearsConfig;
            set => this._spearsConfig = value;
        }

        [JsonIgnore]
        public HitscanConfigDto HitscansConfig
        {
            get => this._hitscansConfig;
            set => this._hitscansConfig = value;
        }

        [JsonIgnore]
        public AnimalsConfigDto AnimalsConfig
        {
            get => this._animalsConfig;
            set => this._animalsConfig = value;
        }

        [JsonIgnore]
        public MineableConfigDto MineableConfig
        {
            get => this._mineableConfig;
            set => this._mineableConfig = value;
        }

        [JsonIgnore]
        public StartConfigDto StartConfigDto
        {
            get => this._startConfigDto;
            set => this._startConfigDto = value;
        }

        [JsonIgnore]
        public PackConfigDto PackConfig
        {
            get => this._packConfig;
            set => this._packConfig = value;
        }

        [JsonIgnore]
        public AdConfigDto AdConfig
        {
            get => this._adConfig;
            set => this._adConfig = value;
        }

        [JsonIgnore]
        public AnalyticsConfigDto AnalyticsConfig
        {
            get => this._analyticsConfig;
            set => this._analyticsConfig = value;
        }
    }
}
