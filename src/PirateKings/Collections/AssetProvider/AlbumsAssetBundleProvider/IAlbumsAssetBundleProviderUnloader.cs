/*
 * Declares release operations for the provider's asset groups; only card assets can be unloaded
 * one id at a time.
 */
namespace PirateKings.Collections.AssetProvider.AlbumsAssetBundleProvider
{
    public interface IAlbumsAssetBundleProviderUnloader
    {
        void UnloadAllAssets();

        void UnloadAlbumAssets();

        void UnloadGeneralAssets();

        void UnloadPackAssets();

        void UnloadCardAsset(string cardId);

        void UnloadAllCardAssets();
    }
}
