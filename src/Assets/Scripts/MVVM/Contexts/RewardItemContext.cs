/*
 * View model for one day in the daily reward window. Each Property-backed field lets the data
 * binding layer observe changes, while Id is a plain field that only DailyRewardContext reads.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Data;

namespace Assets.Scripts.MVVM.Contexts
{
    public class RewardItemContext : Context
    {
        /// <summary>
        /// A plain field, not a Property, so bindings do not see changes to it.
        /// </summary>
        public string Id;
        //-------------------- DATA BINDING PROPERIES --------------------
        private readonly Property<Sprite> iconProperty = new Property<Sprite>();
        private readonly Property<string> countProperty = new Property<string>();
        private readonly Property<string> dayKeyProperty = new Property<string>();
        private readonly Property<bool> isClaimedProperty = new Property<bool>();
        private readonly Property<bool> isCurrentProperty = new Property<bool>();
        private readonly Property<bool> wasClaimedProperty = new Property<bool>();
        public Sprite Icon
        {
            get { return this.iconProperty.Value; }
            set { this.iconProperty.Value = value; }
        }

        /// <summary>
        /// Display text such as "x5", not a number. DailyRewardContext rewrites it to the doubled
        /// value after a video.
        /// </summary>
        public string Count
        {
            get { return this.countProperty.Value; }
            set { this.countProperty.Value = value; }
        }

        public string DayKey
        {
            get { return this.dayKeyProperty.Value; }
            set { this.dayKeyProperty.Value = value; }
        }


        /// <summary>
        /// Set for every day before today when the window opens. WasClaimed, by contrast, marks
        /// today's reward once it is taken in this session.
        /// </summary>
        public bool IsClaimed
        {
            get { return this.isClaimedProperty.Value; }
            set { this.isClaimedProperty.Value = value; }
        }

        /// <summary>
        /// Set on one item each time DailyRewardContext finds an unclaimed day.
        /// </summary>
        public bool IsCurrent
        {
            get { return this.isCurrentProperty.Value; }
            set { this.isCurrentProperty.Value = value; }
        }
        public bool WasClaimed
        {
            get { return this.wasClaimedProperty.Value; }
            set { this.wasClaimedProperty.Value = value; }
        }
    }
}
