/*
 * Outcome of the player's own attack; ActionPopupManager uses its flags to pick the share type and
 * result text.
 */
using System;

public class AttackActionPopupData : BaseActionPopupData
{
    public string AttackedItem;
    public bool IsDestroyed;
    public bool IsReDamaged;
    public bool IsBlocked;

    public AttackActionPopupData(Action callbackAction, SimplePlayer targetPlayer, long cashAmount) :
        base(ActionQueueType.Attack, callbackAction, targetPlayer, cashAmount)
    {
        AttackedItem = string.Empty;
    }
}
