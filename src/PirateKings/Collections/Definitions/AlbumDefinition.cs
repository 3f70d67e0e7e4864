/*
 * Serializable album data: its id, its card sets and the prize for completing it.
 */
using System;
using System.Collections.Generic;

namespace PirateKings.Collections.Definitions
{
    [Serializable]
    public class AlbumDefinition
    {
        public string AlbumId;
        public List<CardSetDefinition> CardSets;
        public CompletionPrizeDefinition AlbumCompletionPrize;
    }
}
