/*
 * The four display states a race milestone indicator can be set to.
 */
namespace PirateKings.Assets.Scripts.Framework.Views.Race
{
	public enum RaceMilestoneIndicatorState
	{
		Claimed,
		Current,
		Locked,
		Empty
	}
}
