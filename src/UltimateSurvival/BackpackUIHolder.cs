using Velnotia.Storage;
using UltimateSurvival;

namespace UltimateSurvival
{
	/// <summary>
	/// Preview holder that also records in RpgData whether the backpack is worn. The flag is set
	/// before the base preview update runs.
	/// </summary>
	public class BackpackUIHolder : EquipmentUIHolder
	{
		protected override void EnableActivePiece(ItemHolder holder, EquipmentUIPreviewElement piece)
		{
			//This section was added for the purpose of removing the backpack and replacing it with an item holder - so you can carry an item while having the backpack avalible for as long as it is not on.
			RpgData.IsWearingBackPack.Set(true);
			base.EnableActivePiece(holder, piece);
		}

		protected override void DisableActivePiece()
		{
			//This section was added for the purpose of removing the backpack and replacing it with an item holder - so you can carry an item while having the backpack avalible for as long as it is not on.
			RpgData.IsWearingBackPack.Set(false);
			base.DisableActivePiece();
		}
	}
}
