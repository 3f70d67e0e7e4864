using MideRel;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Game.AnimationBehaviours.Powerups
{
	/// <summary>
	/// On each of the powerup bottle's states: tells the animations bus when the bottle leaves it.
	/// </summary>
	public class PowerupBottleAnimationBehaviour : StateMachineBehaviour
	{
		[SerializeField] private PowerupBottleAnimationState _state;

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			JellyServiceLocator.AnimationsEventBus.ReportPowerupAnimationStateCompleted(_state);
		}
	}
}
