/*
 * Turns the in-game blur and colour correction effects on while the inventory is open and off
 * while it is closed, reacting to every change of the inventory controller's state.
 */
using UnityEngine;
using Velnotia.UI;
using UltimateSurvival.StandardAssets;

namespace UltimateSurvival
{
	public class PlayerPauseHandler : MonoBehaviour
	{
		[SerializeField] private DOF m_DOF;//In-game dof effect (blur)
		[SerializeField] private ColorCorrection m_ColorCorrectionCurves;//In-game color correction efect
		

		private void Start() 
		{
			MonoSingleton<InventoryController>.Instance.State.AddChangeListener(OnInventoryToggled);
		}

		private void OnInventoryToggled()
		{
			bool state = MonoSingleton<InventoryController>.Instance.IsClosed;
			// Either effect may be left unassigned, and it is then skipped.
			if (m_DOF)
				m_DOF.enabled = !state;
			if (m_ColorCorrectionCurves)
				m_ColorCorrectionCurves.enabled = !state;
		}
	}
}
