/*
 * Keeps a badge showing the number of unlearned recipes, refreshed whenever the player's learn
 * points change.
 */
using Velnotia.Storage;
using System.Collections;
using UnityEngine;

namespace Velnotia.UI
{
    public class CraftingButtonController : MonoBehaviour
    {

        [SerializeField]
        private BadgeController _badge;

        private IEnumerator Start()
        {
            // Subscribing and the first badge refresh wait until the end of the first frame.
            yield return new WaitForEndOfFrame();
            RpgData.LearnPoints.AddChangeListener(OnLearnPointsChanged);

            OnLearnPointsChanged();
        }

        private void OnDestroy()
        {
            // Removes the listener added in Start so changes to learn points stop reaching this
            // badge after destruction.
            RpgData.LearnPoints.RemoveChangeListener(OnLearnPointsChanged);
        }

        private void OnLearnPointsChanged()
        {
            _badge.UpdateValue(CraftingUIController.I.UnlearnedRecipesCount);

        }

    }
}
