/*
 * Declares a parameterless signal that stores a VideoBonusClaimResponse through Configure instead
 * of passing it as a dispatch argument.
 */
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.IncentiveReward
{
    public class IncentivePirateAvatarRewardSequenceSignal : Signal
    {
        public VideoBonusClaimResponse SourceServerResponse { get; private set; }

        /// <summary>
        /// Call this before Dispatch, so that listeners reading SourceServerResponse from the
        /// signal instance see the value; it stays set until the next call.
        /// </summary>
        public void Configure(VideoBonusClaimResponse serverResponse)
        {
            SourceServerResponse = serverResponse;
        }
    }
}
