/*
 * Settings for the collections feature, holding the single switch AllowAlbumCompletion.
 */
using MideRel.Configuration.Interfaces;

namespace PirateKings.Config
{
    public class CollectionsConfiguration : IConfigurable
    {
        public bool AllowAlbumCompletion { get; set; }
    }
}
