/*
 * Plays tournament point and prize effects through serialized Unity controllers and hands back
 * promises that those controllers settle.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Views.Tournaments;
using PirateKings.Framework.DataTypes;
using RSG;
using UnityEngine;
using UnityEngine.UI;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.Services
{
	public class TournamentsFxManager : MonoBehaviour, ITournamentsFxManager
	{
		[SerializeField]
		private UpdateTournamentCounterFxController _updateTournamentCounter;

		[SerializeField]
		private ClaimTournamentGiftsFxController _claimChristmasGifts;

		[SerializeField]
		private Image _pointsAnimationIconImage;

		public IPromise PlayTournamentSkullToPointerEffect(int pointsAmount, TournamentVisualData visualData)
		{
			// The new promise is handed to the counter controller, which is left to resolve it.
			// Without visual data, the icon keeps whatever sprite it last had.
			var promise = new Promise();

			if (visualData != null)
			{
				_pointsAnimationIconImage.sprite = visualData.PointsBigSprite;
			}

			_updateTournamentCounter.TournamentSkullToPointerEffect(pointsAmount, promise);

			return promise;
		}

		public IPromise PlayClaimTournamentPrizeEffect(List<CompetitionValuableGift> gifts)
		{
			// Returns the controller's own promise unchanged.
			return _claimChristmasGifts.PlayClaimTournamentPrizeEffect(gifts);
		}
	}
}
