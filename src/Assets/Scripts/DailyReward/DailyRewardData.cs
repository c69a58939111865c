using System.Collections.Generic;
using Assets.Scripts.MVVM.Contexts;
using UnityEngine;

namespace Assets.Scripts.DailyReward
{
    /// <summary>
    /// The days of the daily reward cycle, in order (asset Resources/DailyRewardData).
    /// </summary>
    public class DailyRewardData : ScriptableObject
    {
        public List<DailyRewardContext.DailyRewardItem> DailyRewards;
    }
}
