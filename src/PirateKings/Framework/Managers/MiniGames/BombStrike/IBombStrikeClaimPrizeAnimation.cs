/*
 * Plays a claim animation for a prize list; the returned promise lets callers continue afterwards.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using RSG;

namespace PirateKings.Framework.Managers.MiniGames.BombStrike
{
    public interface IBombStrikeClaimPrizeAnimation
    {
        IPromise Play(IList<BombStrikePrizeData> prizes);
    }
}
