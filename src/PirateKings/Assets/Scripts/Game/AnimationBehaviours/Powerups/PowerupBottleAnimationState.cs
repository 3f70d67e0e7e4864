/*
 * The three phases of the powerup bottle animation.
 */
namespace PirateKings.Assets.Scripts.Game.AnimationBehaviours.Powerups
{
	public enum PowerupBottleAnimationState
	{
		Prep,
		Jump,
		GoToWheel
	}
}
