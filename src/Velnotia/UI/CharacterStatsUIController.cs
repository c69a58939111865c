/*
 * Shows the player's name, level, health, stamina, thirst and hunger in HUD view items, and fills
 * a health bar to the health ratio. Start registers a listener on each player value and then calls
 * each handler once, so the display is filled before any value changes.
 */
namespace Velnotia.UI
{
    using TMPro;
    using UnityEngine.UI;
    using UnityEngine;
    using UltimateSurvival;
    using UltimateSurvival.GUISystem;
    using UnityLogger;

    public class CharacterStatsUIController : GUIBehaviour
    {
        private static ILog Log = LogManager.GetLogger("CharacterStatsUIController");

        [SerializeField]
        private StatsViewItem _levelViewItem;

        [SerializeField]
        private TextMeshProUGUI _nameLabel;

        [SerializeField]
        private StatsViewItem _healthViewItem;

        [SerializeField]
        private StatsViewItem _staminaViewItem;

        [SerializeField]
        private StatsViewItem _thirstViewItem;

        [SerializeField]
        private StatsViewItem _hungerViewItem;

        [SerializeField]
        private Image _healthProgressBar;

        private void Start()
        {
            Player.Name.AddChangeListener(OnChanged_Name);
            Player.Level.AddChangeListener(OnChanged_Level);
            Player.Health.AddChangeListener(OnChanged_Health);
            Player.Stamina.AddChangeListener(OnChanged_Stamina);
            Player.Thirst.AddChangeListener(OnChanged_Thirst);
            Player.Hunger.AddChangeListener(OnChanged_Hunger);

            OnChanged_Name();
            OnChanged_Level();
            // The health handler ignores its delta argument; 1f only satisfies the signature.
            OnChanged_Health(1f);
            OnChanged_Stamina();
            OnChanged_Thirst();
            OnChanged_Hunger();
        }

        private void OnChanged_Name()
        {
            _nameLabel.text = Player.Name.Get();
        }

        private void OnChanged_Level()
        {
            // Level goes through UpdateValue rather than UpdateValueCheckDelta, so no delta check
            // applies to it.
            _levelViewItem.UpdateValue(Player.Level.Get());
        }

        private void OnChanged_Hunger()
        {
            _hungerViewItem.UpdateValueCheckDelta(Player.Hunger.Get());
        }

        private void OnChanged_Thirst()
        {
            _thirstViewItem.UpdateValueCheckDelta(Player.Thirst.Get());
        }

        private void OnChanged_Health(float delta)
        {
            // The bar is set only when UpdateValueCheckDelta returns true; a false result leaves
            // it at its previous fill.
            bool result = _healthViewItem.UpdateValueCheckDelta(Player.Health.Current);
            if (result)
            {
                // Ratio goes straight to fillAmount, which Unity clamps to the 0 to 1 range.
                _healthProgressBar.fillAmount = Player.Health.Ratio;
            }
        }

        private void OnChanged_Stamina()
        {
            _staminaViewItem.UpdateValueCheckDelta(Player.Stamina.Get());
        }
    }

}
