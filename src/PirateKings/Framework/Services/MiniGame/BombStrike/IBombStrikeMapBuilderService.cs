/*
 * Builds BombStrike locations from item data, returning health bar and item pairs through a
 * promise, and looks up locations by type.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Mediators.MiniGames.BombStrike;
using RSG;

namespace PirateKings.Framework.Services.MiniGame.BombStrike
{
    public interface IBombStrikeMapBuilderService
    {
        IPromise<List<HealthBarItemPair>> PopulateLocations(ItemData[] items);
        LocationMediator GetLocation(BombStrikeLocationType locationType);
    }
}
