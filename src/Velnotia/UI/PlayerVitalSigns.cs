/*
 * Shows a warning object for each of health, hunger and thirst while that value is low: hunger or
 * thirst below 10, and health below a tenth of the configured max health.
 */
using Velnotia.Core;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;

namespace Velnotia.UI
{
	public class PlayerVitalSigns : GUIBehaviour
	{
		[SerializeField]
		private GameObject _health;

		[SerializeField]
		private GameObject _hunger;

		[SerializeField]
		private GameObject _thirst;

		private void Start()
		{

			// The warnings follow each change, and are set once here for the loaded values.
			Player.Health.AddChangeListener(OnChanged_Health);
			Player.Thirst.AddChangeListener(OnChanged_Thirst);
			Player.Hunger.AddChangeListener(OnChanged_Hunger);
			// The health handler ignores its delta argument, so 0 is passed only to fit the
			// signature.
			OnChanged_Health(0f);
			OnChanged_Thirst();
			OnChanged_Hunger();
		}

		private void OnChanged_Hunger()
		{
			if (Player.Hunger.Get() < 10)
			{
				_hunger.SetActive(true);
			}
			else
			{
				_hunger.SetActive(false);
			}
		}

		private void OnChanged_Thirst()
		{
			if (Player.Thirst.Get() < 10)
			{
				_thirst.SetActive(true);
			}
			else
			{
				_thirst.SetActive(false);
			}
		}

		private void OnChanged_Health(float delta)
		{
			// With MaxHealth 100 the warning shows at 9.9 health and hides at 10.
			if (Player.Health.Current < AppModel.GameState.PlayerConfig.MaxHealth * 0.1f)
			{
				_health.SetActive(true);
			}
			else
			{
				_health.SetActive(false);
			}
		}
	}
}
