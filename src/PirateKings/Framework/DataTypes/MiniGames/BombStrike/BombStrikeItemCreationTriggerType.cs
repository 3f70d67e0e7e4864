/*
 * What created a bomb strike item, with explicit values; None is zero.
 */
namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    public enum BombStrikeItemCreationTriggerType
    {
        None = 0,
        Cooldown = 1,
        Regeneration = 2,
    }
}
