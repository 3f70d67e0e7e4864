using PirateKings.Collections.Views;
using PirateKings.Framework;

namespace PirateKings.Collections
{
    /// <summary>
    /// The pack display scene's context; each load of the scene replaces the previous one's views.
    /// </summary>
    public class CollectionsPackDisplayContext : BaseMvcsContext
    {
        private readonly CollectionsPackDisplayContextView _view;

        public CollectionsPackDisplayContext(CollectionsPackDisplayContextView view) : base(view, false)
        {
            _view = view;
        }

        protected override void MapBindings()
        {
            injectionBinder.SafeBind<ICollectionPackOpeningView>().ToValue(_view.CollectionPackOpeningView).ToSingleton().CrossContext();
            injectionBinder.SafeBind<ICollectionsRewardsManager>().ToValue(_view.CollectionsRewardsManager).ToSingleton().CrossContext();
        }
    }
}
