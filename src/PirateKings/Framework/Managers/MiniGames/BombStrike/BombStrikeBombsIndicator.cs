/*
 * Shows the player's regular bomb count and plays an out-of-bombs animation. Awake builds an
 * Animator event controller and two dictionaries keyed by bomb type, both seeded only with
 * Regular, so balances for other types are ignored. SyncBombsBalance asks the injected service
 * asynchronously, then writes each reported amount into both the label text and the cached
 * balance. ShowOutOfBombsMessage returns a promise that resolves when the animator reaches the
 * message's hidden state, and overlapping calls share it.
 */
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Services;
using PirateKings.Assets.Scripts.Extensions;
using Experiments.PirateKings.Animation;
using UnityEngine;
using PirateKings.Assets.Scripts.Utils;
using RSG;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using TMPro;
using PirateKings.Utils;

namespace PirateKings.Framework.Managers.MiniGames.BombStrike
{
	public class BombStrikeBombsIndicator : View, IBombStrikeBombsIndicator
	{
		[SerializeField] private TextMeshProUGUI _standardBombBalance;
		[SerializeField] private Animator _animator;

		/// <summary>
		/// Animator state whose event calls OnOutOfBombsMessageHidden, which resolves the pending
		/// message promise.
		/// </summary>
		private const string OUT_OF_BOMBS_MESSAGE_HIDDEN_STATE_NAME = "out_of_bombs_message";
		private const string OUT_OF_BOMBS_TRIGGER_NAME = "OutOfBombs";

		/// <summary>
		/// Must hold the same keys as _bombsBalance; a type is handled only when both dictionaries
		/// contain it.
		/// </summary>
		private IDictionary<BombType, TextMeshProUGUI> _bombTypeToBalanceText;
		private IDictionary<BombType, int> _bombsBalance;
		private AnimatorEventTriggersController _animatorTriggerController;
		private Promise _outOfBombsMessagePromise;
		
		[Inject] public IBombStrikeService BombStrikeService { get; set; }

		protected override void Awake()
		{
			base.Awake();
			AnimatorEventTriggerData[] animatorEventData = new AnimatorEventTriggerData[]
			{
				new AnimatorEventTriggerData(OUT_OF_BOMBS_MESSAGE_HIDDEN_STATE_NAME, null, OnOutOfBombsMessageHidden)
			};
			// The controller keeps the callback registration and is disposed in OnDestroy.
			_animatorTriggerController = new AnimatorEventTriggersController(_animator, animatorEventData);

			_bombsBalance = new Dictionary<BombType, int>()
			{
				{BombType.Regular, 0}
			};
			_bombTypeToBalanceText = new Dictionary<BombType, TextMeshProUGUI>()
			{
				{BombType.Regular, _standardBombBalance}
			};
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			_animatorTriggerController.Dispose();
		}

		public void SyncBombsBalance()
		{
			// The labels change only once the service promise resolves, so right after this call
			// they still show the previous values.
			BombStrikeService.GetBombsBalance().Then(bombsBalanceData =>
			{
				SetBombsBalance(bombsBalanceData.Bombs);
			});
		}

		private void SetBombsBalance(IList<BombData> balanceData)
		{
			for (int i = 0; i < balanceData.Count; i++)
			{
				BombData bombData = balanceData[i];
				SetBalance(bombData.Type, bombData.Amount);
			}
		}

		/// <summary>
		/// With the dictionaries built in Awake, only BombType.Regular passes this check.
		/// </summary>
		private bool IsDataForBombTypeExists(BombType bombType)
		{
			return
				_bombTypeToBalanceText.ContainsKey(bombType) &&
				_bombsBalance.ContainsKey(bombType);
		}

		/// <summary>
		/// Entries for unknown bomb types are skipped silently instead of throwing on a missing
		/// key.
		/// </summary>
		private void SetBalance(BombType bombType, int amount)
		{
			if (!IsDataForBombTypeExists(bombType))
			{
				return;
			}
			_bombTypeToBalanceText[bombType].text = amount.ToString();
			_bombsBalance[bombType] = amount;
		}

		/// <summary>
		/// Unknown types read as 0 instead of throwing.
		/// </summary>
		private int GetBalanceForBombType(BombType bombType)
		{
			if (IsDataForBombTypeExists(bombType))
			{
				return _bombsBalance[bombType];
			}
			return 0;
		}

		public IPromise ShowOutOfBombsMessage()
		{
			// A call made while the message is still playing gets the same promise back instead of
			// retriggering the animation.
			if (_outOfBombsMessagePromise.IsPending())
			{
				return _outOfBombsMessagePromise;
			}
			_outOfBombsMessagePromise = new Promise();
			// If the trigger cannot be set, the promise resolves at once so callers waiting on it
			// are not left pending.
			if (!_animator.TrySetTrigger(OUT_OF_BOMBS_TRIGGER_NAME))
			{
				_outOfBombsMessagePromise.SafeResolve();
			}
			return _outOfBombsMessagePromise;
		}
		
		private void OnOutOfBombsMessageHidden()
		{
			_outOfBombsMessagePromise.SafeResolve();
		}
	}
}
