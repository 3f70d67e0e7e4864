/*
 * Manages three pirate quests and reports their life cycle through events. Initialization has a
 * begin event and an end event that carries a bool. Skipping and claiming each have begin and end
 * events, and progress and completion events are raised per quest type. Quests can be looked up by
 * type or by string id, and are also exposed as three dedicated properties.
 */
using System;
using PirateKings.Framework.DataTypes.PirateQuests;

namespace PirateKings.Assets.Scripts.Framework.Services
{
	public interface IPirateQuestsManager
	{
		event Action BeginInitialize;
		event Action<bool> Initialized;

		event Action CardsDistributionEnded;
		event Action<PirateQuestType> BeginSkipQuest;
		event Action<PirateQuestType, bool> EndSkipQuest;
		event Action<PirateQuestType> BeginClaimReward;
		event Action<PirateQuestClaimResult> EndClaimReward;
		event Action<PirateQuestType, int, int> QuestProgress; // questType, oldProgress, newProgress
		event Action<PirateQuestType> QuestComplete;
		/// <summary>
		/// Carries no arguments; read CanSkipQuest to get the new value.
		/// </summary>
		event Action CanSkipStateChanged;

		void Initialize();
		void SkipQuest(PirateQuestType questType);
		void ClaimQuestReward(PirateQuestType questType);
		PirateQuest GetQuestByType(PirateQuestType questType);
		PirateQuest GetQuestById(string id);

		PirateQuest KillerQuest { get; }
		PirateQuest RobberQuest { get; }
		PirateQuest OtherQuest { get; }
		bool CanSkipQuest { get; }
		bool IsInitialized { get; }
		int CompletedQuestsAmount { get; }
		bool HasCardsDistribution { get; }
	}
}
