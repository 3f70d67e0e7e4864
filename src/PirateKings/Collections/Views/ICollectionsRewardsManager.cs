namespace PirateKings.Collections.Views
{
    using PirateKings.Collections.Definitions;
    using RSG;

    /// <summary>
    /// Interface for managing the graphics side or rewards claiming.
    /// </summary>
    public interface ICollectionsRewardsManager
    {
        /// <summary>
        /// Set and album completion animations share one call and one promise.
        /// </summary>
        IPromise ShowSetAndAlbumCompleteAnimations(CollectionsRewardsData collectionsRewardsData);
    }
}
