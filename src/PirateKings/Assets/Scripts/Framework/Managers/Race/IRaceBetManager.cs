/*
 * Race bet reel control: it takes bet data, starts a spin, and stops it either at a given index or
 * at once, with input that can be locked.
 */
using PirateKings.Framework.DataTypes.MiniGames.Race;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Managers.Race
{
	public interface IRaceBetManager
	{
		bool IsInputLockEnabled { get; }
		RaceBetData BetData { get; }

		void SetupBetValues(RaceBetData data);
		void StartSpin();
		IPromise StopSpin(int index);
		IPromise ImmediateStopSpin();
		void LockInput();
		void UnlockInput();
	}
}
