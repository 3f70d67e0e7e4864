/*
 * Bet reel view: it raises events when the bet is increased or decreased and when the spin pointer
 * is pressed or released. It spins and stops the reel, fills reel values from a bet value and a
 * list of values, and locks or unlocks each bet button.
 */
using System;
using System.Collections.Generic;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Views.Race
{
	public interface IRaceBetView
	{
		event Action BetIncreased;
		event Action BetDecreased;
		event Action RaceSpinPointerPressed;
		event Action RaceSpinPointerReleased;

		void StartSpin();
		IPromise StopSpin(int index);
		/// <summary>
		/// isBetIncreased gives the direction of the change; unlike SetupReelValues, this call
		/// returns a promise that callers can wait on.
		/// </summary>
		IPromise UpdateReelValues(long betValue, List<int> betValues, bool isBetIncreased);
		void SetupReelValues(long betValue, List<int> betValues);
		void SetWheelIndex(int wheelIndex);
		void SetIncreaseBetButtonLocked();
		void SetIncreaseBetButtonUnlocked();
		void SetDecreaseBetButtonLocked();
		void SetDecreaseBetButtonUnlocked();
	}
}
