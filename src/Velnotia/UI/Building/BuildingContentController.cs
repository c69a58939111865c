/*
 * Fills the construction grid with buildable entries that are not craftable. The first
 * UpdateButtons builds the pool through the base class; later calls only re-initialise the
 * existing views so they pick up fresh data.
 */
namespace Velnotia.UI.Building
{
    using System.Collections.Generic;
    using UltimateSurvival;

    /// <summary>Контент строительства.</summary>
    public class BuildingContentController : AbstractBuildableContentController
    {
        /// <summary>
        /// One list reused on every call; the base class stores this same instance as
        /// _buildableDtos.
        /// </summary>
        protected readonly List<BuildableDatabase.BuildableDto> res = new List<BuildableDatabase.BuildableDto>();

        private bool _isFirstTime = true;

        protected override List<BuildableDatabase.BuildableDto> GetBuildableDtos()
        {
            res.Clear();
            for (int i = 0;
                i < GameController.Instance.BuildableDatabase.BuildableDtos.Length;
                i++)
            {
                if (!GameController.Instance.BuildableDatabase.BuildableDtos[i].IsCraftable)
                {
                    // Non-craftable entries belong to this tab; the furniture grid takes the
                    // craftable ones.
                    res.Add(GameController.Instance.BuildableDatabase.BuildableDtos[i]);
                }
            }
            return res;
        }

        protected override void UpdateButtons()
        {
            if (_isFirstTime)
            {
                _isFirstTime = false;
                // Only this first pass queries the database, grows the pool and subscribes clicks.
                base.UpdateButtons();
            }
            else
            {
                for (int i = 0; i < _buildableDtos.Count; i++)
                {
                    // Later passes keep the stored entry list and subscriptions and call Init
                    // again, which lets views such as BuildingItemView recompute their requirement
                    // display. This relies on the first pass having made a view for each entry.
                    _buttons[i].Init(_buildableDtos[i]);
                }
            }
        }
    }
}
