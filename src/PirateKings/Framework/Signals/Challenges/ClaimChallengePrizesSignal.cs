/*
 * Declares a StrangeIoC signal carrying a CompetitionGiftInformation and a bool to listeners.
 */
namespace PirateKings.Framework.Signals.Challenges
{
    using strange.extensions.signal.impl;
    using global::Web_Service.ServerObjects.DataObjects;

    public class ClaimChallengePrizesSignal : Signal<CompetitionGiftInformation, bool>
    {
    }
}
