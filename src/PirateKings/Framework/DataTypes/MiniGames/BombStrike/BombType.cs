/*
 * Bomb kinds; Unknown is zero, so an unset value reads as Unknown.
 */
namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    public enum BombType
    {
        Unknown = 0,
        Regular = 1
    }
}
