using PirateKings.Framework.DataTypes.Tournaments;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// One gift of a competition prize: what it is and how much.
    /// </summary>
    public class CompetitionValuableGift
    {
        public TournamentGiftValuableType Type;
        public long Amount;
    }
}
