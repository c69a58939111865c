/*
 * Base component that finds the nearest GUIController up the hierarchy on first use and exposes
 * its player, or null without one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace UltimateSurvival.GUISystem
{
	public class GUIBehaviour : MonoBehaviour
	{
		private GUIController m_Controller;
		public GUIController Controller { get { if (m_Controller == null) m_Controller = GetComponentInParent<GUIController>(); return m_Controller; } }

		public PlayerEventHandler Player { get { return Controller ? Controller.Player : null; } }
	}
}
