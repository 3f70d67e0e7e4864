/*
 * Runs one cannon attack on a single island item as a command that stays alive until the
 * animations finish. Execute locks input and sends a server request chosen by the target's type.
 * The response is checked, then ExecuteAttack chains the steps: turn the cannon toward the item,
 * play the shot as a coroutine, turn the cannon back, and show the result popup. The steps share
 * _attackResponse and _currentTarget, which are set during the request and read by every later
 * step. Closing the popup clears the response, unlocks input and returns to the wheel, where the
 * double hit powerup is deactivated.
 */
using System;
using System.Collections;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Framework.Services;
using PirateKings.Managers;
using PirateKings.Managers.Friends;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups;
using PirateKings.Assets.Scripts.Framework.Helpers;
using PirateKings.Facebook;
using PirateKings.Framework.DataTypes.Tournaments;
using PirateKings.Game.Events;
using PirateKings.Input;
using RSG;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.UI;
using MideRel;
using PirateKings.Assets.Scripts.Utils;
using Object = UnityEngine.Object;

namespace PirateKings.Assets.Scripts.Framework.Commands.Attack
{
	public class AttackTargetCommand : Command
	{
		private const string SHOOT_ANIMATION = "Fire";
		/// <summary>
		/// Fixed amounts passed to AnalyticsManager.AddEarnings on a hit and on a shield block;
		/// they do not depend on the gold the server reports.
		/// </summary>
		private const int ATTACK_HIT_GOLD_REWARD = 300000;
		private const int ATTACK_BLOCK_GOLD_REWARD = 100000;

		private readonly IslandItemType _targetItem;
		/// <summary>
		/// Set by HandleAttackResponse and read by the coroutines and the popup callback; some
		/// paths set it to null once the response has been used.
		/// </summary>
		private AttackResponse _attackResponse;
		/// <summary>
		/// Captured from AttackManager when the request is built, so later steps use the same
		/// target even if AttackManager's current target changes.
		/// </summary>
		private SimplePlayer _currentTarget;

		public AttackTargetCommand(IslandItemType targetItem)
		{
			_targetItem = targetItem;
		}

		/// <summary>
		/// Properties marked [Inject] are filled by the injection framework before Execute runs.
		/// </summary>
		[Inject]
		public ICoroutineService CoroutineService { get; set; }

		[Inject]
		public CKMClient CkmClient { get; set; }

		[Inject]
		public IFriendsManager FriendsManager { get; set; }

		[Inject]
		public OtherPlayerIslandManager OtherPlayerIslandManager { get; set; }

		[Inject]
		public IPowerupManager PowerupManager { get; set; }

		[Inject]
		public IPopupManager PopupManager { get; set; }

		[Inject]
		public ILegacyInputManager InputManager { get; set; }

		[Inject]
		public IPirateKingsFacebook PirateKingsFacebook { get; set; }

		[Inject]
		public IPirateKingsAnimationsEventBus AnimationsEventBus { get; set; }

		[Inject]
		public IActionPopupManager ActionPopupManager { get; set; }

		[Inject]
		public AttackFxManager AttackFxManager { get; set; }

		public override void Execute()
		{
			// Retain keeps the command alive while the promise chain runs; the matching Release is
			// in DoneSuccess.
			Retain();
			AttackManager.Instance.UnlockInput();
			// UnlockInput followed by LockInput is used throughout this class whenever the input
			// mode changes; mode None blocks input while the request is in flight.
			AttackManager.Instance.LockInput(InputMode.None, "Cannon attack");

			AttackRequest()
				.Then(response => HandleAttackResponse(response))
				.Catch(DoneFail)
				.Done(ExecuteAttack);
		}

		private void ExecuteAttack()
		{
			HideLoader();

			// The bool resolved by StartAttackTargetSequence is passed through ResetCannonRotation
			// unchanged, so ShowAttackResult receives the item's damaged state from before the
			// shot.
			Promise.All(new IPromise[] { RotateCannon() })
				.Then(() => StartAttackTargetSequence())
				.Then(isReDamaged => ResetCannonRotation(isReDamaged))
				.Then(isReDamaged => ShowAttackResult(isReDamaged))
				.Catch(OnCaughtException)
				.Done(DoneSuccess);
		}

		private void ShowLoader()
		{
			PopupManager.ShowLoader();
		}

		private void HideLoader()
		{
			PopupManager.HideLoader();
		}

		private void DoneSuccess()
		{
			Release();
		}

		private void DoneFail(Exception e)
		{
			HideLoader();

			AttackManager.Instance.UnlockInput();
			// Shows the attack buttons again; AttackRequest hid them.
			CoroutineService.StartCoroutine(AttackButtons.Instance.SetAttackButtonsVisibility(true));
		}

		private void OnCaughtException(Exception e)
		{
			Debugger.Log(e.Message, Debugger.LogLevelType.Error, LogEntryCategory.GameplayAttack);
			// Marks the command as failed after logging; this path does not call Release.
			Fail();
		}

		private IPromise<bool> StartAttackTargetSequence()
		{
			var onCompletedPromise = new Promise<bool>();
			CoroutineService.StartCoroutine(PlayAttackTargetSequence(onCompletedPromise));

			return onCompletedPromise;
		}

		// ReSharper disable once SuggestBaseTypeForParameter
		private IPromise<AttackResponse> AttackRequest()
		{
			var onCompletedPromise = new Promise<AttackResponse>();
			_currentTarget = AttackManager.Instance.CurrentTarget;

			SimplePlayer.SimplePlayerType targetType;
			// Being in the friends list overrides the target's own PlayerType, so such a target is
			// always attacked through AttackFriend.
			if (FriendsManager.Friends.Contains(_currentTarget))
			{
				targetType = SimplePlayer.SimplePlayerType.Friend;
			}
			else
			{
				targetType = _currentTarget.PlayerType;
			}

			ShowLoader();

			switch (targetType)
			{
				case SimplePlayer.SimplePlayerType.Random:
					// Each server callback resolves the promise with whatever it receives,
					// including null; HandleAttackResponse rejects a null response.
					CkmClient.AttackRandom(_targetItem, response => { onCompletedPromise.Resolve(response); });
					// This achievement is recorded when the request is sent, before any response
					// arrives.
					AchievementManager.OnAttackRandom(AttackManager.Instance.IsTargetHasTheSameIsland);
					break;
				case SimplePlayer.SimplePlayerType.Friend:
					CkmClient.AttackFriend(_currentTarget.SecretKey, _targetItem, response => { onCompletedPromise.Resolve(response); });
					break;
				case SimplePlayer.SimplePlayerType.Revenge:
					CkmClient.AttackRevenge(OtherPlayerIslandManager.RevengeIndex, _targetItem, response => { onCompletedPromise.Resolve(response); });
					break;
				default:
					// An unknown type rejects at once, and the loader shown above stays up until
					// DoneFail hides it.
					onCompletedPromise.Reject(new ArgumentException("Unknown attack target type: " + targetType));
					break;
			}

			JellyServiceLocator.TraceLogManager.WriteEntry("Attacking: " + _targetItem, "Main");

			// Hides the attack buttons while the request is pending; the failure paths make them
			// visible again.
			CoroutineService.StartCoroutine(AttackButtons.Instance.SetAttackButtonsVisibility(false));

			return onCompletedPromise;
		}

		// ReSharper disable once SuggestBaseTypeForParameter
		private IPromise HandleAttackResponse(AttackResponse attackResponse)
		{
			// Stored before the null checks so the later steps and callbacks can read the same
			// response.
			_attackResponse = attackResponse;

			if (attackResponse == null)
			{
				Debugger.Log("attackResponse is null!", Debugger.LogLevelType.Error, LogEntryCategory.GameplayAttack);
				return Promise.Rejected(new Exception("attackResponse is null!"));
			}

			if (attackResponse.IsConnectionFailure)
			{
				// A connection failure counts as a success here; PlayAttackTargetSequence detects
				// it and only turns the cannon back.
				return Promise.Resolved();
			}

			if (attackResponse.PlayerState == null)
			{
				Debugger.Log("attackResponse.PlayerState is null!", Debugger.LogLevelType.Error, LogEntryCategory.GameplayAttack);
				return Promise.Rejected(new Exception("attackResponse.PlayerState is null!"));
			}

			JellyServiceLocator.TraceLogManager.WriteEntry("Attack complete:    gained gold: " + GetGoldGained(attackResponse) + ",    new amount: " + attackResponse.PlayerState.Cash, "Main");
			return Promise.Resolved();
		}

		private void ProccessAchievements(Island victimIsland)
		{
			// Every result other than Shield counts as a hit, whether the item was damaged or
			// destroyed.
			bool isHit = _attackResponse.Result != AttackResult.Shield;
			bool isPirateIslandClear = !victimIsland.HasItems;
			// The target counts as a moderator island when its avatar name equals the local
			// player's avatar, ignoring case.
			bool isModeratorIsland = _currentTarget.PirateAvatar.Equals(GameManager.Instance.PlayerMetadata.PirateAvatar, StringComparison.InvariantCultureIgnoreCase);
			AchievementManager.OnAttack(isHit, isPirateIslandClear, isModeratorIsland);
		}

		/// <summary>
		/// Turns the cannon back to local rotation (0, 180, 0) over 0.5 s and waits the same time,
		/// so the promise resolves when the tween ends; callers that need no result pass no
		/// promise.
		/// </summary>
		private IEnumerator PlayResetCannonRotationAnimation(bool isRedemagedPromise, Promise<bool> onCompletedPromise = null)
		{
			AudioManager.Instance.PlayFX(AudioManager.SoundFXType.AttackCannonRotate);

			var htTween = new Hashtable();
			htTween["islocal"] = true;
			htTween["time"] = 0.5f;
			htTween["rotation"] = new Vector3(0, 180, 0);

			iTween.RotateTo(CannonAnimations.Instance.gameObject, htTween);

			yield return new WaitForSeconds(0.5f);

			if (onCompletedPromise != null)
			{
				onCompletedPromise.Resolve(isRedemagedPromise);
			}
		}

		private void OnResultPopupClosed()
		{
			// The shield was faded in during the blocked-shot sequence, so it is faded out only
			// for a Shield result.
			if (_attackResponse.Result == AttackResult.Shield)
			{
				CoroutineService.StartCoroutine(IslandManager.Instance.AttackIsland.Shield.FadeShield(false, 0f));
			}

			_attackResponse = null;
			IslandManager.Instance.AttackIsland.HideAvatar();
			AttackManager.Instance.UnlockInput();
			AttackManager.Instance.LockInput(InputMode.None, "Result Popup Closed");
			ReturnToWheel();
		}

		private void ReturnToWheel()
		{
			AttackManager.Instance.UnlockInput();
			CoroutineService.StartCoroutine(TransitionManager.Instance.TransitionTo(TransitionManager.TransitionState.Wheel,
				TransitionManager.TransitionTrigger.None, DeactivateDoubleHitPowerup));
			Wheel.Instance.SetButtonVisibility(true);
			AudioManager.Instance.PlayFX(AudioManager.SoundFXType.AttackReturn);
			// Sets the attack island's type back to ViewIsland.
			IslandManager.Instance.AttackIsland.Type = Island.IslandType.ViewIsland;
		}

		private IPromise RotateCannon()
		{
			var onCompletedPromise = new Promise();
			CoroutineService.StartCoroutine(PlayRotateCannonAnimation(onCompletedPromise));

			return onCompletedPromise;
		}

		private IEnumerator PlayRotateCannonAnimation(Promise onCompletedPromise)
		{
			Island victimIsland = IslandManager.Instance.AttackIsland;
			ItemContainer item = victimIsland[_targetItem];
			Transform itemTransform = item.Sprite.transform;
			CannonAnimations cannon = CannonAnimations.Instance;

			Transform cam = Camera.main.transform;
			Vector3 camForward = cam.forward;
			Vector3 delta = itemTransform.position - cam.position;
			// Vector3.Angle returns an unsigned angle from 0 to 180, so the sign is chosen
			// separately below.
			float angle = Vector3.Angle(delta, camForward);

			AudioManager.Instance.StopFXLoop();
			AudioManager.Instance.PlayFX(AudioManager.SoundFXType.AttackSparksBlowOut);
			AudioManager.Instance.PlayFX(AudioManager.SoundFXType.AttackCannonRotate);

			var htTween = new Hashtable();
			htTween["islocal"] = true;
			htTween["time"] = 0.5f;
			// The cannon pitches 30 degrees and yaws away from 180 by the angle, signed by
			// comparing the x of the item direction with the camera's x; an item 20 degrees off
			// axis gives 200 or 160.
			htTween["rotation"] = new Vector3(30f, 180 + angle * (delta.normalized.x > camForward.x ? 1 : -1), 0);
			iTween.RotateTo(cannon.gameObject, htTween);

			yield return new WaitForSeconds(0.5f);

			onCompletedPromise.Resolve();
		}

		private IEnumerator PlayAttackTargetSequence(Promise<bool> onCompletedPromise)
		{
			Island victimIsland = IslandManager.Instance.AttackIsland;
			ItemContainer item = victimIsland[_targetItem];
			Transform itemTransform = item.Sprite.transform;

			CannonAnimations cannon = CannonAnimations.Instance;
			GameObject cannonBall = cannon.CannonBall;

			Transform cam = Camera.main.transform;
			Vector3 camForward = cam.forward;

			// Get attack time as 1/2 the attack animation time on cannon animation
			float cannonShootTime = cannon.GetComponent<Animation>()[SHOOT_ANIMATION].length * 0.5f;

			var htTween = new Hashtable();
			htTween["islocal"] = true;

			// On a connection failure the cannon turns back, the buttons return and input becomes
			// GuiOnly; the promise is not resolved here, so the later steps of ExecuteAttack's
			// chain are not reached from this branch.
			if (_attackResponse.IsConnectionFailure)
			{
				_attackResponse = null;

				yield return CoroutineService.StartCoroutine(PlayResetCannonRotationAnimation(false));

				yield return CoroutineService.StartCoroutine(AttackButtons.Instance.SetAttackButtonsVisibility(true));
				AttackManager.Instance.UnlockInput();
				AttackManager.Instance.LockInput(InputMode.GuiOnly, "Connection Failure");
				yield break;
			}
			if (_attackResponse.ErrorCode == ErrorCodeType.SessionExpired)
			{
				AttackManager.Instance.UnlockInput();
				AttackManager.Instance.LockInput(InputMode.GuiOnly, "Session Expired");
				// On an expired session only the input state changes and the modal is cleared; no
				// animation plays.
				InputManager.ClearModal();
				yield break;
			}
			// The server sent a changed island, so the coroutines below choose a new target with
			// that island, show a message and turn the cannon back, all started without waiting
			// for them.
			if (_attackResponse.UpdatedVictimIsland != null)
			{
				AttackManager.Instance.UnlockInput();

				CoroutineService.StartCoroutine(OtherPlayerIslandManager.ChooseNewTargetCoroutine(_currentTarget, OtherPlayerIslandManager.RevengeIndex, true, _attackResponse.UpdatedVictimIsland));
				CoroutineService.StartCoroutine(GUIManager.Instance.SimpleTextPopup.Show(SimpleTextPopup.MessageTextType.AttackIslandChanged));
				CoroutineService.StartCoroutine(PlayResetCannonRotationAnimation(false));
				_attackResponse = null;
				yield break;
			}

			LoginResponseContainer.LoginResponse.StoredAttackOrSteal = null;
			ItemContainer.ItemState stateBeforeAttackDone = item.CurrentState;
			// Read before SetItem below changes the item, so it reflects whether the item was
			// already damaged before this shot.
			bool isReDamaged = stateBeforeAttackDone == ItemContainer.ItemState.Damaged;

            int attackMultiplier = _attackResponse == null ? 1 : _attackResponse.Multiplier;
			AnalyticsManager.LogAttackEnded(_currentTarget, _attackResponse.Result, victimIsland.IslandObject.Level, _targetItem, item.Level, ItemContainer.GetItemName(item.ItemType, item.Level, item.CurrentState == ItemContainer.ItemState.Damaged),
				AttackManager.Instance.ForcedAfterDisconnection, _attackResponse.PublicID, isReDamaged, GetGoldGained(_attackResponse), GetTournamentEarnedPoints(_attackResponse), attackMultiplier);

			TopMenu.Instance.UnpinTop();
			AchievementManager.OnCashGain(GetGoldGained(_attackResponse));

			cannonBall.SetActive(true);

			// Attack item hit
			if (_attackResponse.Result != AttackResult.Shield)
			{
				htTween.Clear();
				// A three-point arc: start, the raised midpoint, and the item; a start of (0,0,0),
				// an item at (10,0,0) and a curve height of 3 give a midpoint of (5,3,0).
				var path = new Vector3[3];
				path[0] = cannonBall.transform.position;
				path[2] = itemTransform.position;
				path[1] = Vector3.Lerp(path[0], path[2], 0.5f) + (Vector3.up*cannon.CannonBallCurveHeight);


				htTween["path"] = path;
				// The delay makes the ball leave at the point in the Fire animation when the
				// cannon fires.
				htTween["delay"] = cannonShootTime;
				htTween["time"] = cannon.CannonBallFlyTime;
				htTween["easetype"] = iTween.EaseType.linear;
				iTween.MoveTo(cannonBall, htTween);

				// Stopping first makes Play restart the Fire clip from its beginning.
				cannon.GetComponent<Animation>().Stop();
				AnimationsEventBus.ReportCannonballShot();
				cannon.GetComponent<Animation>().Play(SHOOT_ANIMATION);

				AnalyticsManager.AddEarnings(ATTACK_HIT_GOLD_REWARD);

				yield return new WaitForSeconds(cannonShootTime);

				AudioManager.Instance.PlayFX(AudioManager.SoundFXType.AttackCannonShoot);
				AudioManager.Instance.PlayFX(AudioManager.SoundFXType.AttackCannonWhistle);
				// Waiting the full flight time makes the boom, shake and item change happen when
				// the ball arrives.
				yield return new WaitForSeconds(cannon.CannonBallFlyTime);

				AudioManager.Instance.PlayFX(AudioManager.SoundFXType.AttackBoom);
				CameraShake.Instance.Shake(0.1f, 0.008f);

				IslandManager.Instance.AttackIsland.PlayAttackAnimation(_attackResponse.Result, Vector3.zero, item.ItemType);
				// A DamagedItem result keeps the item's level; any other hit result rebuilds it at
				// level 0.
				item.SetItem(
					_attackResponse.Result == AttackResult.DamagedItem ? new IslandItem(true, item.Level) : new IslandItem(true, 0),
					Island.IslandType.AttackIsland, IslandManager.Instance.AttackIsland.GetItemPosition(_targetItem, item.Level));

				// For a multiplier above 1, the effect is framed by two 0.5 s pauses before the
				// ball resets.
				if (IsMultipliedAttack(_attackResponse))
				{
					yield return new WaitForSeconds(0.5f);
					AttackFxManager.PlayMultipliedAttackEffect(_attackResponse.Multiplier);
					yield return new WaitForSeconds(0.5f);
				}

				cannon.ResetCannonBall();
			}
			// Attack item miss (shield)
			else
			{
				Shield shield = IslandManager.Instance.AttackIsland.Shield;

				htTween.Clear();
				var path = new Vector3[3];
				path[0] = cannonBall.transform.position;
				path[1] = Vector3.Lerp(path[0], itemTransform.position, 0.5f) + (Vector3.up * cannon.CannonBallCurveHeight);
				// The ray is cast from the arc's apex toward the item to find where the shot meets
				// a surface, which becomes the impact point.
				var hitDir = (itemTransform.position - path[1]).normalized;

				RaycastHit hit;
				bool foundHit = Physics.Raycast(path[1], hitDir, out hit, float.PositiveInfinity);
				var hitPoint = hit.point;

				if (_targetItem == IslandItemType.Ships)
				{
					// For ships the impact point is raised by one unit.
					hitPoint.y++;
				}

				if (foundHit)
				{
					// The end point is pulled back half a unit along the surface normal so the
					// ball stops outside the surface it hit.
					path[2] = hitPoint + (hit.normal * 0.5f);
				}
				else
				{
					// Without a hit, the ball stops halfway between the item and the apex.
					path[2] = Vector3.Lerp(itemTransform.position, path[1], 0.5f);
				}

				htTween["path"] = path;
				htTween["delay"] = cannonShootTime;
				// The blocked flight takes 0.75 of the normal time; the waits below of 0.5 and
				// 0.25 of it add up to that, so the shield fades in two thirds of the way through
				// and cracks on arrival.
				htTween["time"] = cannon.CannonBallFlyTime * 0.75f;
				htTween["easetype"] = iTween.EaseType.linear;
				iTween.MoveTo(cannonBall, htTween);

				AnalyticsManager.AddEarnings(ATTACK_BLOCK_GOLD_REWARD);

				AnimationsEventBus.ReportCannonballShot();
				cannon.GetComponent<Animation>().Play(SHOOT_ANIMATION);

				yield return new WaitForSeconds(cannonShootTime);

				AudioManager.Instance.PlayFX(AudioManager.SoundFXType.AttackCannonShoot);
				AudioManager.Instance.PlayFX(AudioManager.SoundFXType.AttackCannonWhistle);

				yield return new WaitForSeconds(cannon.CannonBallFlyTime * 0.5f);

				CoroutineService.StartCoroutine(shield.FadeShield(true, 0f));

				yield return new WaitForSeconds(cannon.CannonBallFlyTime * 0.25f);

				AudioManager.Instance.PlayFX(AudioManager.SoundFXType.AttackShieldCrack);

				if (foundHit)
				{
					shield.GlassShatters.transform.position = hitPoint;
					shield.Cracks.transform.position = hitPoint;
					shield.Cracks.transform.forward = hit.normal;
				}
				else
				{
					shield.GlassShatters.transform.position = path[2];
					shield.Cracks.transform.position = path[2];
				}

				shield.GlassShatters.Play();
				shield.Cracks.SetActive(true);

				var waterPath = new Vector3[3];
				waterPath[0] = path[2];
				// The ball bounces off to water level (y = 0), ending 10 units from the impact
				// point in the direction opposite to the camera's forward.
				waterPath[2] = new Vector3(path[2].x, 0, path[2].z) + camForward * -10;
				waterPath[1] = Vector3.Lerp(path[2], waterPath[2], 0.5f) + Vector3.up * cannon.CannonBallCurveHeight * 0.7f;

				htTween["easetype"] = iTween.EaseType.linear;
				htTween["delay"] = 0;
				htTween["path"] = waterPath;
				htTween["time"] = cannon.CannonBallFlyTime * 0.5f;
				iTween.MoveTo(cannonBall, htTween);

				// Animals is passed as the item type for the blocked-shot animation, which is
				// placed at the impact point.
				IslandManager.Instance.AttackIsland.PlayAttackAnimation(_attackResponse.Result, foundHit ? hitPoint : path[2], IslandItemType.Animals);

				yield return new WaitForSeconds(cannon.CannonBallFlyTime * 0.5f);

                WaterSplash.Instance.Play(waterPath[2]);

				if (IsMultipliedAttack(_attackResponse))
				{
					AttackFxManager.PlayMultipliedAttackEffect(_attackResponse.Multiplier);
				}

				cannon.ResetCannonBall();

				// Leaves 1.5 s for the splash and shatter effects before the defense shield UI
				// appears.
				yield return new WaitForSeconds(1.5f);

				GUIManager.Instance.ShowDefenseShield();
			}

			// Runs for both hit and block, after the effects and before the final 0.5 s pause.
			ProccessAchievements(victimIsland);

			yield return new WaitForSeconds(0.5f);

			onCompletedPromise.Resolve(isReDamaged);
		}

		// ReSharper disable once SuggestBaseTypeForParameter
		private IPromise<bool> ResetCannonRotation(bool isReDamaged)
		{
			var onCompletedPromise = new Promise<bool>();
			CoroutineService.StartCoroutine(PlayResetCannonRotationAnimation(isReDamaged, onCompletedPromise));

			return onCompletedPromise;
		}

		// ReSharper disable once SuggestBaseTypeForParameter
		private IPromise ShowAttackResult(bool isReDamaged)
		{
			Island victimIsland = IslandManager.Instance.AttackIsland;
			ItemContainer item = victimIsland[_targetItem];

			AttackManager.Instance.UnlockInput();
			AttackManager.Instance.LockInput(InputMode.GuiOnly, "Attack finished");
			IslandManager.Instance.AttackIsland.ShowAvatar(_currentTarget, false);

			// Cash is taken from the client's latest player image, not from the attack response.
			GUIManager.Instance.UpdateCash(CkmClient.LatestPlayerImage.Cash, true);

			bool isBlocked = _attackResponse.Result == AttackResult.Shield;
			var data = new AttackActionPopupData(OnResultPopupClosed, _currentTarget, GetGoldGained(_attackResponse));
			data.IsBlocked = isBlocked;
			// Item name, destroyed flag and re-damage flag are filled in only for hits; a blocked
			// attack leaves them unset.
			if (!isBlocked)
			{
				data.AttackedItem = IslandItemNameConverter.GetItemName(_targetItem);
				data.IsDestroyed = _attackResponse.Result == AttackResult.DestroyedItem;
				data.IsReDamaged = isReDamaged;
			}

			ActionPopupManager.Show(data);

			return Promise.Resolved();
		}

		private bool IsMultipliedAttack(AttackResponse attackResponse)
		{
			// A null response, or a multiplier of 1 or less, counts as not multiplied.
			if (attackResponse == null)
				return false;

			return attackResponse.Multiplier > 1;
		}

		private void DeactivateDoubleHitPowerup()
		{
			var doubleHitPowerup = PowerupManager.GetPowerupImmediate<DoubleHitPowerup>(PowerupType.DoubleHit);
			// The powerup may not be present, in which case nothing is deactivated.
			if (doubleHitPowerup != null)
				doubleHitPowerup.Deactivate();
		}

		private long GetGoldGained(AttackResponse attackResponse)
		{
			// The multiplied amount is used only when the multiplier is above 1; otherwise the
			// plain GoldGained is returned.
			if (IsMultipliedAttack(attackResponse))
				return attackResponse.GoldGainedMultiplied;

			return attackResponse.GoldGained;
		}

		private int GetTournamentEarnedPoints(AttackResponse attackResponse)
		{
			var requiredValues = new[]
			                     {
				                     TournamentActionName.AttackDamage,
				                     TournamentActionName.AttackReDamage,
				                     TournamentActionName.AttackShield,
				                     TournamentActionName.AttackDestroy,
			                     };
			int earnedPoints;
			// The Try result is ignored, so the method returns whatever the helper writes to the
			// out parameter for any of the four attack actions.
			TournamentsHelper.TryGetTournamentPointsEarnedByAnyActionType(attackResponse, requiredValues, out earnedPoints);

			return earnedPoints;
		}
	}
}
