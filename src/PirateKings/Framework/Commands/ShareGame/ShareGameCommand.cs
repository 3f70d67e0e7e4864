/*
 * Builds a short share text for the event carried by the injected signal and hands it, with a
 * fixed subject, to the share service.
 */
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.ShareGame;
using strange.extensions.command.impl;

namespace PirateKings.Framework.Commands.ShareGame
{
    /// <summary>
    /// Opens the platform's share sheet with the text of the signal's share event.
    /// </summary>
    public class ShareGameCommand : Command
    {
        /// <summary>
        /// Used as the share subject for every event.
        /// </summary>
        private const string SHARE_SUBJECT = "Pirate Kings";

        [Inject] public ShareGameSignal ShareGameSignal { get; set; }
        [Inject] public IShareGameService ShareGameService { get; set; }

        public override void Execute()
        {
            // The event is read from the injected signal instance at the moment the command runs.
            ShareGameService.ShareMessage(SHARE_SUBJECT, GetShareText(ShareGameSignal.ShareGameEvent));
        }

        private static string GetShareText(ShareGameEvent shareGameEvent)
        {
            // Each attack or steal event gets its own sentence, and any other value falls through
            // to the general invitation.
            switch (shareGameEvent)
            {
                case ShareGameEvent.AttackDamage:
                    return "I just attacked a pirate's island in Pirate Kings!";
                case ShareGameEvent.AttackDestroy:
                    return "I just destroyed a pirate's island in Pirate Kings!";
                case ShareGameEvent.AttackShield:
                    return "My cannonball hit a pirate's shield in Pirate Kings!";
                case ShareGameEvent.Steal:
                    return "I just stole a pirate's treasure in Pirate Kings!";
                default:
                    return "Come and play Pirate Kings with me!";
            }
        }
    }
}
