/*
 * Race info panel. It raises events for the OK buttons on the calculating-results and
 * remote-winner popups and for the back button. It animates or sets the cash balance and shows the
 * grand prize. It switches between pre-race, race and ended states, and shows the winner,
 * calculating-results and out-of-cash popups. SetCashBalance and UpdateRaceTimer take strings that
 * are already formatted, while AnimateCashBalance works on raw long amounts.
 */
using System;
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Race;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Views.Race
{
	public interface IRaceInfoView
	{
		event Action CalculatingResultsOkClicked;
		event Action RemotePlayerWonOkClicked;
		event Action BackButtonClicked;

		IPromise AnimateCashBalance(long fromCashAmount, long toCashAmount);
		IPromise AnimatePreRaceToRace();
		void SetCashBalance(string balance);
		void SetGrandPrize(List<RaceValuableGift> prizes);
		void SetPreRace(int minimumEntryScore);
		void SetRace();
		void SetEndedText();
		void UpdateRaceTimer(string remainingTime);
		void HideBackButton();
		void ShowBackButton();
		void ShowLocalPlayerWonPopup();
		void ShowRemotePlayerWonPopup(string remotePlayerName);
		void ShowCalculatingResultsPopup();
		void ShowOutOfCashPopup();
		void UpdateTimerDescription(string text);
	}
}
