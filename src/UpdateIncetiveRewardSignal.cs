/*
 * Declares an argument-less StrangeIoC signal whose prize type and long amount are public fields.
 */
using strange.extensions.signal.impl;

public class UpdateIncetiveRewardSignal : Signal
{
    public ChestsTriggerController.ChestPrizeType PrizeType;
    public long Amount;
}
