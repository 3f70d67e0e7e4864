namespace PirateKings.Assets.Scripts.Utils.Sound.Text
{
	/// <summary>
	/// None is value 0, the default when unset.
	/// </summary>
	public enum CullingType
	{
		None,
		Back
	}
}
