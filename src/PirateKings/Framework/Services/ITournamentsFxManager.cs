/*
 * Plays tournament effects: a skull-to-pointer effect for a points amount and a claim effect for a
 * gift list, both as promises.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes;
using RSG;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.Services
{
    public interface ITournamentsFxManager
    {
        IPromise PlayTournamentSkullToPointerEffect(int pointsAmount, TournamentVisualData visualData);

        IPromise PlayClaimTournamentPrizeEffect(List<CompetitionValuableGift> gifts);
    }
}
