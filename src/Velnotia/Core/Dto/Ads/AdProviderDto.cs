/*
 * Maps one named ad provider and its list of identifier entries from JSON. The list starts empty,
 * so a missing key leaves no entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velnotia.Core.Dto.Ads
{
    public class AdProviderDto
    {
        [JsonProperty("name")]
        private string _name;
        
        [JsonProperty("identifiers")]
        private List<AdIdentifierDto> _identifiers = new List<AdIdentifierDto>();


        [JsonIgnore]
        public string Name
        {
            get => this._name;
            set => this._name = value;
        }

        [JsonIgnore]
        public List<AdIdentifierDto> Identifiers
        {
            get => this._identifiers;
            set => this._identifiers = value;
        }

        /// <summary>
        /// Interpolates the list object itself, and a list's default ToString gives its type name,
        /// not its entries.
        /// </summary>
        public override string ToString()
        {
            return $"Ad Provider name: {this.Name}, Identifiers: {this._identifiers}";
        }
    }
}
