/*
 * Runs the settings window. It loads the control sensitivity slider at startup, and on close
 * writes it back only if the player moved it. Each open shows or hides the more-apps entry from
 * config and requests an interstitial ad. The language dropdown and the localization language are
 * kept in step, with indices 0 to 7 in the order of the Languages array. Other buttons run the
 * consent dialog chain, a confirm-then-open privacy page, social links and rating.
 */
using I2.Loc;
using UnityEngine;
using static UnityEngine.Application;
using UnityEngine.UI;
using TMPro;
using Velnotia.Core;
using Velnotia.Core.Ads;
using Velnotia.Core.Utils;
using Velnotia.Localization;
using Velnotia.Storage;
using Velnotia.UI.Notification;
using UnityEngine.Analytics;
using UnityLogger;

namespace Velnotia.UI
{
	public class SettingsUIController : AbstractUIController
	{
		private static readonly ILog Log;

		static SettingsUIController()
		{
			Log = LogManager.GetLogger("SettingsUIController");
			Log.Level = LogLevel.Info;
		}

		public static SettingsUIController I;

		[SerializeField]
		private TMP_Dropdown _language;
		[SerializeField]
		private GameObject _moreApps;
		
		[SerializeField]
		private Slider m_Sensitivity;
		/// <summary>
		/// Reset on every Open and set by any slider change, so Close saves only when the slider
		/// was touched while the window was open.
		/// </summary>
		private bool m_IsSensitivityValueChanged;

		private void Awake()
		{
			if (I != null && I != this)
			{
				Destroy(this);
				return;
			}
			I = this;
			
			// The listener is attached after the stored value is assigned, so loading the value
			// does not mark the slider as changed.
			m_Sensitivity.value = RpgData.ControlsSensitivity.Get();
			m_Sensitivity.onValueChanged.AddListener(OnSensitivityChanged);
		}

		private void OnSensitivityChanged(float newVal)
		{
			m_IsSensitivityValueChanged = true;
		}

		private void Start()
		{
			this.InitDropdownView(LocalizationManager.CurrentLanguage);
		}

		public override void Open()
		{
			base.Open();
			m_IsSensitivityValueChanged = false;
			_moreApps.SetActive(AppModel.GameState.InGameConfig.IsShowMoreApps);
			AppModel.AdController.ShowInterstitial(AdTags.SettingsOpen);
		}

		public override void Close()
		{
			base.Close();
			if (m_IsSensitivityValueChanged)
			{
				RpgData.ControlsSensitivity.Set(m_Sensitivity.value);
			}
		}
		public void OnConcentAction()
		{
			var consent = LocalizerUtils.GetTitleAndDesc("Consent");
			// Agreeing sets consent to true and replaces the dialog with a confirmation. Declining
			// sets it to false and opens a second dialog whose redirect button fetches the privacy
			// address and opens it.
			NotificationWindowUIController.I.OpenOkCancel(consent.Title, consent.Desc, () =>
			{
				RpgData.Consent.Set(true);
				NotificationWindowUIController.I.CloseCurrentWindow();
				var yes = LocalizerUtils.GetTitleAndDesc("ConsentYes");
				NotificationWindowUIController.I.OpenOk(yes.Title, yes.Desc, NotificationWindowUIController.I.CloseCurrentWindow);
			}, () =>
			{
				RpgData.Consent.Set(false);
				var no = LocalizerUtils.GetTitleAndDesc("ConsentNo");
				NotificationWindowUIController.I.OpenOkCancel(no.Title, no.Desc, () =>
				{
					NotificationWindowUIController.I.CloseCurrentWindow();
					// The fetch reports through callbacks: the first gets the address and opens
					// it, while the second gets a string that is only logged.
					DataPrivacy.FetchPrivacyUrl(str =>
					{
						Log.InfoF("Fetched Privacy true: {0}", str);
						OpenURL(str);
					}, str=>
					{
						Log.InfoF("Fetched Privacy false: {0}", str);
					});
				}, () =>
				{
					NotificationWindowUIController.I.CloseCurrentWindow();
				}, Localizer.Localize("RedirectKey"), Localizer.Localize("CancelKey"));
			}, Localizer.Localize("AgreeKey"));
		}

		public void OnFacebookAction()
		{
			SocialUtils.OpenFb();
		}

		public void OnVkAction()
		{
			SocialUtils.OpenVk();
		}

		public void OnEmailAction()
		{
			SocialUtils.SendEmail();
		}

		public void OnRateUsAction()
		{
			// Marks the game rated with no check first, which also keeps the rate-us prompt from
			// showing again, since its condition reads the same flag.
			RpgData.IsGameRated = true;
			AppModel.AnalyticsController.RateUs("Settings");
			SocialUtils.OpenRateUs();
		}
		
		public void OnPrivacyAction()
		{
			var privacyPolicy = LocalizerUtils.GetTitleAndDesc("ConfirmLeavingGame");
			// The page opens only after the player confirms leaving the game; cancelling just
			// closes the dialog.
			NotificationWindowUIController.I.OpenOkCancel(privacyPolicy.Title, privacyPolicy.Desc, () =>
			{
				OpenURL("https://studio.example/policy/privacypolicy.htm");
				NotificationWindowUIController.I.CloseCurrentWindow();
			}, NotificationWindowUIController.I.CloseCurrentWindow);
		}
		
		public void OnDropdownValueChanged()
		{
			int value = _language.value;
			// The index order must match Languages and InitDropdownView; an index of 8 or more
			// leaves the language unchanged.
			if (value == 0)
			{
				Log.Info("English");
				LocalizationManager.CurrentLanguage = "English";
				 
			}
			else if (value == 1)
			{
				Log.Info("Русский");
				LocalizationManager.CurrentLanguage = "Russian";
			}
			else if(value == 2)
			{
				Log.Info("Українська");
				LocalizationManager.CurrentLanguage = "Ukrainian";
			}
			else if(value == 3)
			{
				LocalizationManager.CurrentLanguage = "Spanish";
			}
			else if (value == 4)
			{
				LocalizationManager.CurrentLanguage = "German";
			}
			else if (value == 5)
			{
				LocalizationManager.CurrentLanguage = "Portuguese";
			}
			else if (value == 6)
			{
				LocalizationManager.CurrentLanguage = "Italian";
			}
			else if (value == 7)
			{
				LocalizationManager.CurrentLanguage = "French";
			}
		}

		/// <summary>
		/// Of these, InitDropdownView looks up only the entries from index 3 onward, because the
		/// first three are matched by name before the lookup.
		/// </summary>
		private static readonly string[] Languages = { "English", "Russian", "Ukrainian", "Spanish", "German", "Portuguese", "Italian", "French" };

		/// <summary>
		/// Maps the current language back to its dropdown index (the order of OnDropdownValueChanged).
		/// Any other language leaves the dropdown at its default index.
		/// </summary>
		private void InitDropdownView(string language)
		{
			if (language.Equals("English"))
			{
				_language.value = 0;
			}
			else if (language.Equals("Russian"))
			{
				_language.value = 1;
			}
			else if (language.Equals("Ukrainian"))
			{
				_language.value = 2;
			}
			else if (System.Array.IndexOf(Languages, language) > 2)
			{
				_language.value = System.Array.IndexOf(Languages, language);
			}
		}

	}
}
