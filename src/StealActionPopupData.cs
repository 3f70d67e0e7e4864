using System;

public class StealActionPopupData : BaseActionPopupData
{
    public bool Interrupted;

    /// <summary>
    /// Interrupted means the victim caught the player stealing; the cash is what was taken anyway.
    /// </summary>
    public StealActionPopupData(Action callbackAction, SimplePlayer targetPlayer, long cashAmount, bool interrupted) :
        base(ActionQueueType.Steal, callbackAction, targetPlayer, cashAmount)
    {
        Interrupted = interrupted;
    }
}
