/*
 * Fields every action popup request shares: type, a callback run after hiding, the other player,
 * cash, a delay before showing, and auto-hide seconds, which default to four.
 */
using System;

public class BaseActionPopupData
{
    private const float AUTO_HIDE_DEFAULT_TIMEOUT = 4f;

    public ActionQueueType Type;
    public Action CallbackAction;
    public SimplePlayer Player;
    public long CashAmount;
    public float DelayTime;
    public float AutoHideTimeout;

    public BaseActionPopupData(ActionQueueType type, Action callbackAction, SimplePlayer targetPlayer = null,
        long cashAmount = 0, float delayTime = 0f, float autoHideTimeout = AUTO_HIDE_DEFAULT_TIMEOUT)
    {
        Type = type;
        CallbackAction = callbackAction;
        Player = targetPlayer;
        CashAmount = cashAmount;
        DelayTime = delayTime;
        AutoHideTimeout = autoHideTimeout;
    }
}
