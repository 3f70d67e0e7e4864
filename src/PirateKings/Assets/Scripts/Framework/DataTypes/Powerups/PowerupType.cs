namespace PirateKings.Assets.Scripts.Framework.DataTypes.Powerups
{
	/// <summary>
	/// Values are implicit and start at 0, so each member's number is one less than the DB number
	/// beside it; keep this order.
	/// </summary>
	public enum PowerupType
	{
		CashMultiplier,// same as #1 in DB
		MinersSpeed,// same as #2 in DB,
		SpinCap,// same as #3 in DB,
		SpinRegeneration, // same as #4 in DB,
		DoubleHit // same as #5 in DB
	}
}
