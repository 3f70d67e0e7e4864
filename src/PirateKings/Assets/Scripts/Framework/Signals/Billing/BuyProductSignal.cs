/*
 * Declares a signal that dispatches a BuyProductRequest together with a Promise of
 * BuyProductResultType, so the sender learns the outcome once a listener resolves or rejects that
 * promise.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Billing;
using RSG;
using strange.extensions.signal.impl;

namespace PirateKings.Assets.Scripts.Framework.Signals.Billing
{
    public class BuyProductSignal : Signal<BuyProductRequest, Promise<BuyProductResultType>>
    {
    }
}
