/*
 * Fills a mission card view from injected mission data and wires its controls. On registration it
 * shows the grand prizes keyed by valuable type, the title and, when visual data exists, the map
 * background. It then subscribes to the active mission timer and to the back and info buttons.
 * Timer ticks update the countdown text until the timer ends, and at that point the timer handlers
 * detach themselves. OnRemove detaches every handler.
 */
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Framework.Views.MissionCard;
using PirateKings.Framework.DataTypes.Missions;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Mediators.MissionCard
{
	public class MissionCardMediator : Mediator
	{
		[Inject] public MissionCardView View { get; set; }
		[Inject] public MissionCardData MissionCardData { get; set; }
		[Inject] public ActiveMissionData ActiveMissionData { get; set; }
		[Inject] public GoToMainSceneFromMissionCardSignal GoToMainSceneFromMissionCardSignal { get; set; }
		[Inject] public ShowMissionIntroSignal ShowMissionIntroSignal { get; set; }
		public override void OnRegister()
		{
			base.OnRegister();
			Initialize();
		}
		private void Initialize()
		{
			InitializeCardText(MissionCardData.GrandPrize);
			View.SetMissionCardTitle(MissionCardData.MissionTitle);
			UpdateDynamicAssets(MissionCardData.VisualData);
			SubscribeToTimer();
			SubscribeToBackButton();
			SubscribeToInfoButton();
		}
		/// <summary>
		/// Builds a type-to-gift map for the view; Dictionary.Add throws if two gifts share a type,
		/// so the grand prize list must hold at most one gift per type.
		/// </summary>
		private void InitializeCardText(System.Collections.Generic.List<MissionValuableGift> grandPrize)
		{
			var dic = new System.Collections.Generic.Dictionary<MissionValuableType, MissionValuableGift>();
			foreach (var valuableGift in grandPrize)
			{
				dic.Add(valuableGift.Type, valuableGift);
			}
			View.SetGrandPrizeValuableGifts(dic);
		}
		private void UpdateDynamicAssets(MissionVisualData visualData)
		{
			if (visualData == null)
			{
				return;
			}
			View.SetBackgroundImage(visualData.MissionCardMap);
		}
		/// <summary>
		/// Without a mission timer nothing is wired and the countdown text stays as the view set
		/// it. Each handler is removed before it is added, so repeated calls leave one
		/// subscription.
		/// </summary>
		private void SubscribeToTimer()
		{
			if (ActiveMissionData.MissionTimer == null)
			{
				return;
			}
			ActiveMissionData.MissionTimer.Tick -= OnTimerTick;
			ActiveMissionData.MissionTimer.Tick += OnTimerTick;

			ActiveMissionData.MissionTimer.Ended -= OnTimerEnded;
			ActiveMissionData.MissionTimer.Ended += OnTimerEnded;
		}
		/// <summary>
		/// Detaches both timer handlers as soon as the timer finishes, before OnRemove runs.
		/// </summary>
		private void OnTimerEnded()
		{
			UnsubscribeFromTimer();
		}
		private void OnTimerTick(ulong time)
		{
			// The ulong remaining time is cast to int for display.
			View.SetTimerText((int) time);
		}
		public override void OnRemove()
		{
			UnsubscribeFromTimer();
			UnsubscribeFromBackButton();
			UnsubscribeFromInfoButton();
		}
		private void UnsubscribeFromTimer()
		{
			if (ActiveMissionData.MissionTimer == null)
			{
				return;
			}
			ActiveMissionData.MissionTimer.Tick -= OnTimerTick;
			ActiveMissionData.MissionTimer.Ended -= OnTimerEnded;
		}
		private void SubscribeToBackButton()
		{
			View.BackButtonClicked -= ExitMissionCard;
			View.BackButtonClicked += ExitMissionCard;
		}
		private void UnsubscribeFromBackButton()
		{
			View.BackButtonClicked -= ExitMissionCard;
		}
		private void SubscribeToInfoButton()
		{
			View.InfoButtonClicked -= ShowIntroPopup;
			View.InfoButtonClicked += ShowIntroPopup;
		}
		private void UnsubscribeFromInfoButton()
		{
			View.InfoButtonClicked -= ShowIntroPopup;
		}
		/// <summary>
		/// Back returns to the main scene through the signal rather than acting on the view
		/// directly.
		/// </summary>
		private void ExitMissionCard()
		{
			GoToMainSceneFromMissionCardSignal.Dispatch();
		}
		/// <summary>
		/// Every intro request from the info button sets ForceRetryLoadAssetBundle to true.
		/// </summary>
		private void ShowIntroPopup()
		{
			var data = new ShowMissionIntroSignalData
			{
				ForceRetryLoadAssetBundle = true
			};
			ShowMissionIntroSignal.Dispatch(data);
		}
	}
}
