/*
 * Base save record for a placed piece: its object name, position and Euler rotation. Each field is
 * marked JsonProperty for Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Velnotia.SaveStateSystem.Dto
{
    public class BuildablePieceDto
    {
        [JsonProperty]
        public string objName;
        [JsonProperty]
        public Vector3Dto position;
        [JsonProperty]
        public Vector3Dto rotation;

        /// <summary>
        /// Gives Json.NET a parameterless constructor to use when it deserializes.
        /// </summary>
        public BuildablePieceDto() { }

        public BuildablePieceDto(string objName, Vector3Dto position, Vector3Dto rotation)
        {
            this.objName = objName;
            this.position = position;
            this.rotation = rotation;
        }
    }
}
