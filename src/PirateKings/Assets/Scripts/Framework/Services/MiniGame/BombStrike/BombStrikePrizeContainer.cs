/*
 * Picks which of four serialized prize views displays a list of Bomb Strike prizes, based on how
 * many prizes there are and, for exactly two, whether one is daily coins. The chosen view gets the
 * whole list together with the inspector-set _isAtSea flag. A null or empty list does nothing, and
 * more than three prizes only logs an error.
 */
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Assets.Scripts.Framework.Services.MiniGame;
using UnityEngine;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike;
using PirateKings.Assets.Scripts.Utils;
using System.Collections.Generic;

namespace PirateKings.Assets.Scripts.Framework.Services.MiniGame.BombStrike
{
	public class BombStrikePrizeContainer : MonoBehaviour
	{
		/// <summary>
		/// Never read here except to be passed through unchanged to whichever view shows the
		/// prizes.
		/// </summary>
		[SerializeField]
		private bool _isAtSea;

		[SerializeField]
		private BombStrikePrizeView _singlePrizeView;

		[SerializeField]
		private BombStrikePrizeView _doublePrizeWithoutDailyCoinsView;

		[SerializeField]
		private BombStrikePrizeView _doublePrizeWithDailyCoinsView;

		[SerializeField]
		private BombStrikePrizeView _triplePrizeView;

		public BombStrikePrizeView SinglePrizeView { get { return _singlePrizeView; } }
		public BombStrikePrizeView DoublePrizeWithoutDailyCoinsView { get { return _doublePrizeWithoutDailyCoinsView; } }
		public BombStrikePrizeView DoublePrizeWithDailyView { get { return _doublePrizeWithDailyCoinsView; } }
		public BombStrikePrizeView TriplePrizeView { get { return _triplePrizeView; } }


		public void ShowPrizes(List<BombStrikePrizeData> prizes)
		{
			if (prizes == null || prizes.Count <= 0)
			{
				return;
			}

			// Example: Cash plus DailyCoins goes to the with-daily-coins double view, while two
			// Cash prizes go to the without-daily-coins view.
			switch (prizes.Count)
			{
				case 1:
					_singlePrizeView.ShowPrizes(prizes, _isAtSea);
					break;
				case 2:
					if (DoPrizesContainDailyCoin(prizes))
					{
						_doublePrizeWithDailyCoinsView.ShowPrizes(prizes, _isAtSea);
					}
					else
					{
						_doublePrizeWithoutDailyCoinsView.ShowPrizes(prizes, _isAtSea);
					}
					break;
				case 3:
					_triplePrizeView.ShowPrizes(prizes, _isAtSea);
					break;
				default:
					Debugger.Log("Player received wrong amount of prizes", Debugger.LogLevelType.Error, LogEntryCategory.MiniGameBombStrike);
					break;
			}
		}

		/// <summary>
		/// Returns true at the first DailyCoins prize found; an empty list gives false.
		/// </summary>
		public bool DoPrizesContainDailyCoin(List<BombStrikePrizeData> prizes)
		{
			foreach (BombStrikePrizeData prize in prizes)
			{
				if (prize.Type == PrizeType.DailyCoins)
				{
					return true;
				}
			}

			return false;
		}
	}
}
