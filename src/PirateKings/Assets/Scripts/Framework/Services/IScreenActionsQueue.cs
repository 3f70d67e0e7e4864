/*
 * Generic queue of screen actions that also remembers which actions were done. Actions can be
 * queued, dequeued, removed, checked for presence or listed, and separately reported done, checked
 * as done once, or forgotten. ITriggerableScreenActionsQueue lets a caller call Trigger without
 * knowing T.
 */
namespace PirateKings.Assets.Scripts.Framework.Services
{
	public interface IScreenActionsQueue<T> : ITriggerableScreenActionsQueue
	{
		int ActionsCount { get; }
		T DequeueAction();
		/// <summary>
		/// The bool result lets a caller tell whether the action was accepted into the queue.
		/// </summary>
		bool QueueAction(T action);
		bool IsActionOnceDone(T action);
		void ForgetActionDone(T action);
		bool RemoveFromQueue(T action);
		bool HasAction(T action);
		void ReportActionDone(T action);
		T[] GetActions();
	}

	public interface ITriggerableScreenActionsQueue
	{
		void Trigger();
	}

	/// <summary>
	/// None is the zero default value of ScreenActionType.
	/// </summary>
	public enum ScreenActionType
	{
		None,
		ShowNews,
		ShowLeaderboard,
		ShowFacebookConnectedPopup,
		ShowPromotionalPopup,
		DisplayDailyBonusNavButton,
		OpenMyIslands,
		TutorialEnd,
		PickUntilFail,
		GiftAfterPurchase3Chests,
		Pinata,
		MissionTimerEnded,
		ChallengeEnd,
		TournamentEnd,
		RaceCompetitionEnd,
		StartCollectionsTutorial
	}
}
