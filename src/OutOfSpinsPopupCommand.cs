/*
 * Shows the out-of-spins popup, starts the spin bar's no-more-spins effect as a coroutine, and
 * listens for in-app purchase results while the popup is up; a successful purchase calls Fail.
 * DismissCommandElements removes that listener.
 */
using MideRel;
using PirateKings.Game.Gameplay;
using strange.extensions.command.impl;

public class OutOfSpinsPopupCommand : OutOfSpinsFunnelPopupCommand
{
	[Inject]
	public GUIManager GuiManager { get; set; }

	public OutOfSpinsPopupCommand()
	{
	}

	public override void Execute()
	{
		base.Execute();
		SubscribeToInAppPurchaseCompleteEvent();
		GuiManager.ShowOutOfSpins(PopupTrigger.OutOfSpins);
		JellyServiceLocator.CoroutineService.StartCoroutine(JellySingletonHolder<SpinBar, SpinBar>.Instance.PlayNoMoreSpinsEffect());
	}

	private void OnInAppPurchaseComplete(bool wasSucceful)
	{
		if (wasSucceful)
		{
			Fail();
		}
	}

	public override void DismissCommandElements()
	{
		base.DismissCommandElements();
		UnsubscribeToInAppPurchaseCompleteEvent();
	}

	private void SubscribeToInAppPurchaseCompleteEvent()
	{
		// Removing first keeps the handler attached only once even if this runs again on the same
		// instance.
		JellyServiceLocator.GameplayEventBus.InAppPurchaseComplete -= OnInAppPurchaseComplete;
		JellyServiceLocator.GameplayEventBus.InAppPurchaseComplete += OnInAppPurchaseComplete;
	}

	private void UnsubscribeToInAppPurchaseCompleteEvent()
	{
		JellyServiceLocator.GameplayEventBus.InAppPurchaseComplete -= OnInAppPurchaseComplete;
	}
}
