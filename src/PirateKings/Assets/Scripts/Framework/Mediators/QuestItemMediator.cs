/*
 * Keeps one quest row in step with the quests manager. The row is drawn at register and on
 * initialization and on every skip state change. It is also drawn on progress, skip results and
 * claim results for the view's quest type. A skip or claim click disables the buttons and forwards
 * the view's type to the manager; the matching end event enables them and redraws.
 */
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Framework.DataTypes.PirateQuests;
using strange.extensions.mediation.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators
{
    /// <summary>
    /// Shows the manager's quest of the view's type and follows its progress; skip and claim go
    /// to the manager, and the buttons wait until its answer comes back.
    /// </summary>
    public class QuestItemMediator : Mediator
    {
        [Inject] public QuestItemView View { get; set; }
        [Inject] public IPirateQuestsManager QuestsManager { get; set; }

        public override void OnRegister()
        {
            View.SkipClicked += OnSkipClicked;
            View.ClaimClicked += OnClaimClicked;
            QuestsManager.Initialized += OnInitialized;
            QuestsManager.QuestProgress += OnQuestProgress;
            // Handled by ShowQuest directly, since the skip flag is passed on every draw.
            QuestsManager.CanSkipStateChanged += ShowQuest;
            QuestsManager.EndSkipQuest += OnEndSkipQuest;
            QuestsManager.EndClaimReward += OnEndClaimReward;
            // Drawn at once with whatever the manager holds; OnInitialized draws again once the
            // manager reports initialization.
            ShowQuest();
        }

        public override void OnRemove()
        {
            View.SkipClicked -= OnSkipClicked;
            View.ClaimClicked -= OnClaimClicked;
            QuestsManager.Initialized -= OnInitialized;
            QuestsManager.QuestProgress -= OnQuestProgress;
            QuestsManager.CanSkipStateChanged -= ShowQuest;
            QuestsManager.EndSkipQuest -= OnEndSkipQuest;
            QuestsManager.EndClaimReward -= OnEndClaimReward;
        }

        private void ShowQuest()
        {
            View.SetQuest(QuestsManager.GetQuestByType(View.QuestType), QuestsManager.CanSkipQuest);
        }

        private void OnInitialized(bool success)
        {
            ShowQuest();
        }

        private void OnQuestProgress(PirateQuestType questType, int progress, int goal)
        {
            if (questType == View.QuestType)
            {
                ShowQuest();
            }
        }

        private void OnSkipClicked()
        {
            // Disabled until the manager's end event for this type, so repeated clicks send only
            // one request.
            View.SetButtonsInteractable(false);
            QuestsManager.SkipQuest(View.QuestType);
        }

        private void OnClaimClicked()
        {
            View.SetButtonsInteractable(false);
            QuestsManager.ClaimQuestReward(View.QuestType);
        }

        private void OnEndSkipQuest(PirateQuestType questType, bool success)
        {
            if (questType == View.QuestType)
            {
                // Buttons return whether the skip succeeded or not, and events for other quest
                // types are ignored.
                View.SetButtonsInteractable(true);
                ShowQuest();
            }
        }

        private void OnEndClaimReward(PirateQuestClaimResult result)
        {
            if (result.Type == View.QuestType)
            {
                View.SetButtonsInteractable(true);
                ShowQuest();
            }
        }
    }
}
