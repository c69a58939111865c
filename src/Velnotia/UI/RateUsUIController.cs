/*
 * Shows a rate-the-game prompt, with each trigger checking that the game is not marked rated and
 * the prompt has not been shown this session. One trigger is a level that is a multiple of the
 * configured rate level, delayed until interaction stops if one is active. The other is closing a
 * building plan after an object was placed. Rate marks the game rated, logs analytics and opens
 * the rating page, while Cancel only closes.
 */
using Velnotia.Core;
using Velnotia.Core.Utils;
using Velnotia.Storage;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI
{
	public class RateUsUIController : AbstractUIController
	{
		[SerializeField]
		private Button m_RateBtn;
		[SerializeField]
		private Button m_CancelBtn;

		private bool m_ShowAfterBuild;
		private bool m_ShowOnInteractStop;
		private bool m_ShowedThisSession;

		private bool ShowRateUs
		{
			get
			{
				return !RpgData.IsGameRated && !m_ShowedThisSession;
			}
		}

		private void Awake()
		{
			m_RateBtn.onClick.AddListener(this.On_Rate);
			m_CancelBtn.onClick.AddListener(this.On_Cancel);

			// Listeners are attached only when the prompt could show at startup, so a game already
			// rated never subscribes.
			if (ShowRateUs)
			{
				Player.Level.AddChangeListener(On_ChangedLevel);
				Player.OpenBuildingPlan.AddListener(this.On_StartBuilding);
				Player.PlaceObject.AddListener(this.On_ObjectPlaced);
				Player.Interact.AddStopListener(this.On_InteractStop);
			}
		}

		public override void Open()
		{
			base.Open();
			m_ShowedThisSession = true;
			AppModel.AnalyticsController.RateUsShow();
		}

		private void On_Rate()
		{
			if (!RpgData.IsGameRated)
			{
				RpgData.IsGameRated = true;	
				AppModel.AnalyticsController.RateUs("Window");
				SocialUtils.OpenRateUs();
				Close();
			}
		}

		private void On_Cancel()
		{
			Close();
			AppModel.AnalyticsController.RateUsCancel();
		}

		private void On_ObjectPlaced()
		{
			m_ShowAfterBuild = true;
		}

		private void On_ChangedLevel()
		{
			// With RateUsLevel 5, levels 5, 10 and 15 qualify and level 7 does not.
			if (Player.Level.Get() % AppModel.GameState.InGameConfig.RateUsLevel == 0 && ShowRateUs)
			{
				if (!Player.Interact.Active)
				{
					Open();
				}
				else
				{
					m_ShowOnInteractStop = true;
				}
			}
		}

		private void On_InteractStop()
		{
			if (m_ShowOnInteractStop && ShowRateUs)
			{
				Open();
				m_ShowOnInteractStop = false;
			}
		}

		private void On_StartBuilding(bool open)
		{
			if (open)
			{
				// Opening a plan clears the placed flag, so a placement made before this plan
				// opened does not count when it closes.
				m_ShowAfterBuild = false;
			}
			else if (m_ShowAfterBuild && ShowRateUs)
			{
				Open();
			}
		}
	}
}
