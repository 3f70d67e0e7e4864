using strange.extensions.command.impl;

/// <summary>
/// One step of the out-of-spins funnel. The command stays retained while the out-of-spins popup is
/// up: closing the popup releases it, so the funnel goes on to its next step; Fail stops the funnel.
/// Either way the step's elements are dismissed first.
/// </summary>
public abstract class OutOfSpinsFunnelPopupCommand : Command
{
    public override void Execute()
    {
        Retain();
        GUIManager.Instance.OutOfSpinsClosed += OnPopupClosed;
    }

    public virtual void DismissCommandElements()
    {
        GUIManager.Instance.OutOfSpinsClosed -= OnPopupClosed;
    }

    public override void Fail()
    {
        DismissCommandElements();
        base.Fail();
    }

    private void OnPopupClosed()
    {
        DismissCommandElements();
        Release();
    }
}
