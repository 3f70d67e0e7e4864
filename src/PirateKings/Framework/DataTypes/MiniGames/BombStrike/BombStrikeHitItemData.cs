/*
 * Wraps the DamageableItemMediator of an item that a bomb hit.
 */
using PirateKings.Framework.Mediators.MiniGames.BombStrike;

namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    public class BombStrikeHitItemData
    {
        public BombStrikeHitItemData(DamageableItemMediator damageableItemMediator)
        {
            DamageableItemMediator = damageableItemMediator;
        }

        public DamageableItemMediator DamageableItemMediator { get; private set; }
    }
}
