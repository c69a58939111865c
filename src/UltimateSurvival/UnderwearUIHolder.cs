/*
 * Extends the preview holder so that the base underwear model is hidden while the enabled item has
 * the "Disable Underwear" property. The model is shown again for any other item or when the active
 * piece is disabled.
 */
using UnityEngine;

namespace UltimateSurvival
{
	public class UnderwearUIHolder : EquipmentUIHolder
	{
		[SerializeField] private GameObject m_Underwear;

		protected override void EnableActivePiece(ItemHolder holder, EquipmentUIPreviewElement piece)
		{
			// An unassigned underwear object skips both branches.
			if (m_Underwear && holder.CurrentItem.HasProperty("Disable Underwear"))
			{
				m_Underwear.SetActive(false);
			}
			else if (m_Underwear)
			{
				m_Underwear.SetActive(true);
			}

			base.EnableActivePiece(holder, piece);
		}

		protected override void DisableActivePiece()
		{
			if (m_Underwear)
				m_Underwear.SetActive(true);
			base.DisableActivePiece();
		}
	}
}
