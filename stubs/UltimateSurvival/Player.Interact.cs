// Stand-in for UltimateSurvival (survival framework): PlayerEventHandler.Interact (the player's interaction with what it looks at)
namespace UltimateSurvival
{
    public partial class PlayerEventHandler
    {
        /// <summary>Active while the player interacts with an object.</summary>
        public Activity Interact = new Activity();
    }
}
