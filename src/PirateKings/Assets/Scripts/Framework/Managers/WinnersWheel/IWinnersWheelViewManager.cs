/*
 * Controls the winners wheel display: back views with one or two prize rows, a variant with an
 * icon, swapping to another setup, and animations for progress, a full bar, showing and hiding.
 * Each animation returns a promise, so callers can sequence them. DisposeWinnersWheelView tears
 * down the current view.
 */
using PirateKings.Framework.DataTypes.MiniGames;
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Managers.WinnersWheel
{
	public interface IWinnersWheelViewManager
	{
		MiniGameNameType PrizeType { get; }
		bool IsWinnersWheelActive { get; }

		void SetupSingleRowBackView(string prizeText, WinnersWheelPrizeData prizeData);
		void SetupDoubleRowBackView(string prizeText, WinnersWheelPrizeData prizeData1, WinnersWheelPrizeData prizeData2);
		void SetupWinnersWheelWithIcon(WinnersWheelViewManagerData data);
		void DisposeWinnersWheelView();
		IPromise SwapWinnersWheel(WinnersWheelViewManagerData swapTo);
		/// <summary>
		/// toValue is an int target for the bar; particlesAmountType picks one of the three density
		/// levels.
		/// </summary>
		IPromise PlayUpdateProgress(int toValue, WinnersWheelParticlesAmountType particlesAmountType);
		IPromise PlayFullBarAnimation();
		IPromise PlayShowAnimation();
		IPromise PlayHideAnimation();
	}
}
