// Stand-in for UltimateSurvival (survival framework): PlayerEventHandler's view (what the player looks at)
namespace UltimateSurvival
{
    public partial class PlayerEventHandler
    {
        /// <summary>What the player looks at; null when nothing.</summary>
        public Value<RaycastData> RaycastData = new Value<RaycastData>(null);
    }
}
