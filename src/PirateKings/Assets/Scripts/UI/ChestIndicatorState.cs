namespace PirateKings.Assets.Scripts.UI
{
	/// <summary>
	/// Closed is value 0, so an unset indicator reads Closed.
	/// </summary>
	public enum ChestIndicatorState
	{
		Closed,
		Open,
		Hidden
	}
}
