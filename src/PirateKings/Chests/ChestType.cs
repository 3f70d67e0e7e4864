namespace PirateKings.Chests
{
	/// <summary>
	/// Wooden is value 0, so an unset chest type reads Wooden.
	/// </summary>
	public enum ChestType
	{
		Wooden,
		Avatar
	}
}
