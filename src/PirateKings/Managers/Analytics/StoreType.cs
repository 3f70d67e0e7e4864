/*
 * Separates the regular store from the power-up store; Regular is 0.
 */
namespace PirateKings.Managers.Analytics
{
	public enum StoreType
	{
		Regular, 
		PowerUp
	}
}
