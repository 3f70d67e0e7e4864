/*
 * Places in the game from which an incentive can start.
 */
namespace PirateKings.Managers.Analytics
{
	public enum IncentiveTrigger
	{ 
		WheelScreen,
		Menu,
		OutOfSpins,
		SlotMachine,
		PromoPopup,
		Steal,
		Attack
	}
}
