/*
 * Shows the player's level label and an XP progress bar and reacts to changes in both. On a level
 * change the label is rebuilt with an animation trigger and a level-up message is pushed; on an XP
 * change a floating "+N XP" text shows the gain and the bar is refilled. The label is also rebuilt
 * whenever the localization language changes.
 */
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using Velnotia.Localization;

namespace Velnotia.UI
{
    public class LevelProgressUIController : AbstractUIController
    {
        private static readonly UnityLogger.ILog Log = UnityLogger.LogManager.GetLogger("LevelProgressUIController");

        static LevelProgressUIController()
        {
            Log.Color = Color.magenta;
        }

        #region Private Members

        [SerializeField]
        private Localize _levelLocalize;
        [SerializeField]
        private StatsViewItem _xpAddedText;

        [SerializeField]
        private Image _progressBar;

        private TextMeshProUGUI _levelText;
        private Animator _levelAnimator;

        #endregion Private Members

        #region Public Members

        public static LevelProgressUIController I;
        /// <summary>
        /// Fetched from the localized label's object on first access and cached after that.
        /// </summary>
        public TextMeshProUGUI LevelText
        {
            get
            {
                return _levelText ?? (_levelText = _levelLocalize.GetComponent<TextMeshProUGUI>());
            }
        }
        #endregion Public Members

        #region Unity Methods

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
        }

        private void Start()
        {
            _levelAnimator = _levelLocalize.GetComponent<Animator>();

            // XP has two listeners, one for the gain text and one for the bar, so both update on
            // every XP change.
            Player.Level.AddChangeListener(OnLevelChanged);
            Player.XP.AddChangeListener(OnXpChanged);
            Player.XP.AddChangeListener(OnProgressBarChanged);

            LocalizationManager.OnLocalizeEvent += OnLocalize;

            UpdateLvlLabel();

			OnProgressBarChanged();
		}

        private void OnDestroy()
        {
            LocalizationManager.OnLocalizeEvent -= OnLocalize;
        }

        #endregion Unity Methods

        #region Handlers

        private void OnLevelChanged()
        {
            UpdateLvlLabel(true);

            var levelUpFormat = Localizer.Localize("LevelUpKey");
            MonoSingleton<MessageDisplayer>.Instance.PushMessage(string.Format(levelUpFormat, Player.Level.Get()), default(Color), 24);
        }    

        private void OnLocalize()
        {
            UpdateLvlLabel();
        }

        /// <summary>
        /// The term is set again first so the text holds only the localized label before the
        /// current level number is appended.
        /// </summary>
        private void UpdateLvlLabel(bool animated = false)
        {
            // work hard to update string
            _levelLocalize.SetTerm("LvlKey");
            var txt = LevelText;
            txt.text = txt.text + Player.Level.Get();

            // animate
            if (animated)
            {
                _levelAnimator.SetTrigger("LevelUp");
            }
        }

        #endregion Handlers

        #region XP Handlers

        private void OnXpChanged()
        {
            var lastXpValue = Player.XP.GetLastValue();
            var currXpValue = Player.XP.Get();
            // The gain is the difference from the previous value: XP going from 120 to 150 shows
            // "+30 XP".
            var addXpAmount = currXpValue - lastXpValue;

            // Disabling and then re-enabling the object makes Unity run its disable and enable
            // callbacks again on each gain.
            _xpAddedText.gameObject.SetActive(false);
            _xpAddedText.UpdateValue("+{0} XP", addXpAmount);
            _xpAddedText.gameObject.SetActive(true);
        }

        private void OnProgressBarChanged()
        {
            // Fill is the remainder of XP within the current level's span: XP 250 with
            // XpForCurrentLevel 100 gives 50 / 100 = 0.5, and an exact multiple gives an empty
            // bar.
            _progressBar.fillAmount = (float)(Player.XP.Get() % Player.XpForCurrentLevel) / Player.XpForCurrentLevel;
        }

        #endregion    
    }
}
