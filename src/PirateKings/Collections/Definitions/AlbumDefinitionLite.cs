using System;
using PirateKings.Collections.Types;

namespace PirateKings.Collections.Definitions
{
    /// <summary>
    /// An album without its sets: its state, the time it has left and the versions of its art
    /// bundles.
    /// </summary>
    [Serializable]
    public class AlbumDefinitionLite
    {
        public string AlbumId;
        public AlbumStateType AlbumState;
        public long RemainingTimeInSec;
        public int BundleVersion;
        public string GeneralBundleId;
        public int GeneralBundleVersion;
    }
}
