/*
 * Interactable that exposes progress and time-to-finish values and a skip paid in coins. Start
 * wires the skip attempt so that the check runs first and the deduction happens only after a
 * successful try.
 */
using Velnotia.Shop;
using Velnotia.Storage;
using Velnotia.UI.Shop;
using UnityEngine;

namespace UltimateSurvival
{
    public class ProgressInteractableObject : InteractableObject
    {
        public Value<float> Progress = new FloatValue(0);
        public Value<float> TimeToFinish = new FloatValue(0);
        public Attempt<int> Skip = new Attempt<int>();

        protected override void Start()
        {
            base.Start();

            Skip.SetTryer(On_TrySkip);

            Skip.AddListener(On_SkipSuccessed);
        }


        private bool On_TrySkip(int amount)
        {
            // A skip is allowed only when the coin balance covers the amount; otherwise the money
            // shop opens and the skip is refused.
            if(RpgData.Coins.Get() >= amount)
            {
                return true;
            }
            else
            {
                ShopUIController.I.Open(ShopCategory.Money);
                return false;
            }
        }

        protected virtual void On_SkipSuccessed(int amount)
        {
            // No lower bound is applied here; the tryer already ensured the balance covered the
            // amount.
            RpgData.Coins.Set(RpgData.Coins.Get() - amount);
        }
    }
}
