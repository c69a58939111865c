/*
 * Holds shared AI state, such as hunger and last feeding time, plus the patrol, chase, attack and
 * flee activities that AI behaviours drive.
 */
using UnityEngine;

namespace UltimateSurvival
{
    public class AIEventHandler : EntityEventHandler
    {
        public Value<bool> IsHungry = new BoolValue(false);
        public Value<float> LastFedTime = new FloatValue(0.0f);
        public Activity Patrol = new Activity();
        public Activity Chase = new Activity();
        public Activity Attack = new Activity();
        public Activity RunAway = new Activity();
    }
}
