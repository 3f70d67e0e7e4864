/*
 * Runs the reward sequence for a pirate avatar earned from an incentive reward. When the signal
 * arrives it locks input to UGUI only and schedules a switch to the edit profile page after the
 * main menu slide time. It also shows the loading icon and a half black background, and starts the
 * avatar receive sequence with data built from the signal's server response. Retrieved assets hide
 * the loading icon, and the end of the reveal animation unlocks input whatever its success flag.
 */
using System.Collections;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.IncentiveReward;
using PirateKings.GUI.Darkbackground;
using PirateKings.Input;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Framework.Mediators
{
	public class MyPirateAvatarsMediator : Mediator
	{
		[Inject] public ILegacyInputManager InputManager { get; set; }
		[Inject] public ICoroutineService CoroutineService { get; set; }
		[Inject] public IncentivePirateAvatarRewardSequenceSignal IncentiveRewardSequenceStartSignal { get; set; }
		[Inject] 
		public MyPirateAvatarsView View { get; set; }

		/// <summary>
		/// Lock handle from LockInput, held until the reveal animation ends and then passed to
		/// UnlockInput.
		/// </summary>
		private InputLockObject _inputLock;
		
		/// <summary>
		/// Each view handler is removed before it is added, so it is attached once even if
		/// registration repeats.
		/// </summary>
		public override void OnRegister()
		{
			IncentiveRewardSequenceStartSignal.AddListener(OnIncentiveRewardStartReceived);
			View.AvatarReceiveSequenceManager.AvatarRevealAnimationFinished -= OnAvatarRevealAnimationFinished;
			View.AvatarReceiveSequenceManager.AvatarRevealAnimationFinished += OnAvatarRevealAnimationFinished;
			View.AvatarReceiveSequenceManager.AvatarAssetsRetrieved -= OnPirateAvatarAssetsRetrieved;
			View.AvatarReceiveSequenceManager.AvatarAssetsRetrieved += OnPirateAvatarAssetsRetrieved;
		}

		public override void OnRemove()
		{
			IncentiveRewardSequenceStartSignal.RemoveListener(OnIncentiveRewardStartReceived);
			View.AvatarReceiveSequenceManager.AvatarRevealAnimationFinished -= OnAvatarRevealAnimationFinished;
		}

		private void OnPirateAvatarAssetsRetrieved()
		{
			JellySingletonHolder<LoadingIcon, LoadingIcon>.Instance.Hide();
		}

		private void OnAvatarRevealAnimationFinished(bool success)
		{
			UnlockInput();
		}

		private void OnIncentiveRewardStartReceived()
		{
			LockInput();
			CoroutineService.StartCoroutine(OpenEditProfileMenuPage());
			JellySingletonHolder<LoadingIcon, LoadingIcon>.Instance.Show();
			CoroutineService.StartCoroutine(JellySingletonHolder<UguiDarkBackgrounds, UguiDarkBackgrounds>.Instance.SetBackground(UguiDarkBackgrounds.BackgroundType.HalfBlack, false));
			var sequenceData = PirateAvatarReceiveSequenceData.FromVideoBonusClaimResponse(IncentiveRewardSequenceStartSignal.SourceServerResponse);
			View.AvatarReceiveSequenceManager.StartPirateAvatarReceivedSequence(sequenceData);
		}

		private IEnumerator OpenEditProfileMenuPage()
		{
			// Waits for the main menu drag slide time before switching, so the edit profile page
			// opens after that delay.
			yield return new WaitForSeconds(global::MideRel.JellyServiceLocator.MainMenuInterface.DragSlideTime);
			global::MideRel.JellyServiceLocator.MainMenuInterface.SwitchToEditProfile();
		}

		private void LockInput()
		{
			// Lets only UGUI input through for the length of the sequence; the two strings label
			// the lock.
			_inputLock = InputManager.LockInput(new InputLockRequest(InputMode.UGuiOnly, "Reward pirate avatar sequence", "Lock input during Reward pirate avatar sequence", false));
		}

		private void UnlockInput()
		{
			// Releases the lock taken in LockInput, which is only taken when the reward signal
			// arrives.
			InputManager.UnlockInput(_inputLock);
		}
	}
}
