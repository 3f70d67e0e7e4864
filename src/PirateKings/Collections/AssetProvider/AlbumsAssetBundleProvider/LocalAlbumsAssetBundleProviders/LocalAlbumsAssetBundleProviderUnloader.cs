/*
 * Implements the unloader interface with empty methods, so each unload request (all assets,
 * albums, general assets, packs, one card or all cards) returns without doing anything.
 */
namespace PirateKings.Collections.AssetProvider.AlbumsAssetBundleProvider.LocalAlbumsAssetBundleProviders
{
    public class LocalAlbumsAssetBundleProviderUnloader : IAlbumsAssetBundleProviderUnloader
    {
        public LocalAlbumsAssetBundleProviderUnloader()
        {
        }

        public void UnloadAllAssets()
        {
            
        }

        public void UnloadAlbumAssets()
        {
        }

        public void UnloadGeneralAssets()
        {
        }

        public void UnloadPackAssets()
        {
        }

        public void UnloadCardAsset(string cardId)
        {
        }

        public void UnloadAllCardAssets()
        {
        }
    }
}
