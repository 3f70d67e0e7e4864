/*
 * Controls the mission card screen. Initialize takes the card data, the current target index and
 * the trigger source. Opening, closing and the completed-target flow from one target to the next
 * each return a promise. Camera, audio listener and input locking are plain synchronous calls that
 * callers can use around those flows.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions;
using RSG;

namespace PirateKings.Assets.Scripts.Framework.Managers.MissionCard
{
	public interface IMissionCardManager
	{
		MissionTriggerSource MissionTriggerSource { get; }

		IPromise Initialize(MissionCardData missionCardData, int currentTargetIndex, MissionTriggerSource missionTriggerSource);

		IPromise OpenMissionCard(bool wasMissionCardOpened, int currentTargetIndex);
		IPromise CloseMissionCard();

		IPromise PlayTargetCompletedFlow(MissionTargetInfo currentTarget, MissionTargetInfo nextTarget);

		void EnableCamera(bool turnOn);
		void LockInput();
		void UnlockInput();
		void EnableAudioListener ();
		void OnBackFromTarget();
	}
}
