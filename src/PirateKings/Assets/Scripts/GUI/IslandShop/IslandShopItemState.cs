namespace PirateKings.Assets.Scripts.GUI.IslandShop
{
	/**
	 * Alowed transitions
	 * (Locked => Current ) or (Current => Owned)
	 * where Owned and Current can be optionaly with level up animation
	 *   or
	 * (Locked => Owned ) or ( Current => Damaged ) or ( Owned => Damaged )
	 */
	public enum IslandShopItemState
	{
		/// <summary>
		/// Owned is value 0, so an unset state reads Owned, not Locked.
		/// </summary>
		Owned,
		Current,
		Locked,
		Damaged
	}
}
