/*
 * Bundles rewards waiting to be shown or claimed: packs to open, completed sets and albums, and
 * whether promotions follow; lists start null.
 */
using System.Collections.Generic;
using PirateKings.Collections.Definitions;
using PirateKings.Collections.Models;


namespace PirateKings.Collections.Data
{
    public class PendingRewards
    {
        public List<PackDefinition> PacksToOpen { get; set; }
        public List<CardSetViewModel> SetsCompletedToClaim { get; set; }
        public List<AlbumViewModel> AlbumsCompletedToClaim { get; set; }
        public bool ShowPromotionsAfterRewards { get; set; }
    }
}
