namespace PirateKings.Framework.DataTypes
{
    /// <summary>
    /// The avatar a reward gave the player, for its reveal: its id and bundle version.
    /// </summary>
    public class PirateAvatarReceiveSequenceData
    {
        public PirateAvatarReceiveSequenceData(string pirateAvatarId, int pirateAvatarVersion)
        {
            PirateAvatarId = pirateAvatarId;
            PirateAvatarVersion = pirateAvatarVersion;
        }

        public static PirateAvatarReceiveSequenceData FromVideoBonusClaimResponse(VideoBonusClaimResponse response)
        {
            return new PirateAvatarReceiveSequenceData(response.PirateAvatarId, response.PirateAvatarVersion);
        }

        public string PirateAvatarId { get; private set; }
        public int PirateAvatarVersion { get; private set; }
    }
}
