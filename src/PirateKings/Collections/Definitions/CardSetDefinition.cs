/*
 * Serializable card set data: its id, its album's id, its cards and its completion prize.
 */
using System;
using System.Collections.Generic;

namespace PirateKings.Collections.Definitions
{
    [Serializable]
    public class CardSetDefinition
    {
        public string CardSetId;
        public string AlbumId;
        public List<CardDefinition> Cards;
        public CompletionPrizeDefinition CardSetCompletionPrize;
    }
}
