using PirateKings.Collections.Mediators;
using PirateKings.Collections.Views;
using PirateKings.Collections.Views.CardSetPage;
using PirateKings.Framework;

namespace PirateKings.Collections
{
    /// <summary>
    /// The album scene's context. The album's views are cross-context, for the card page and close
    /// commands bound in the main scene; each load of the scene replaces the previous one's.
    /// </summary>
    public class CollectionsViewContext : BaseMvcsContext
    {
        private readonly CollectionsViewContextView _view;

        public CollectionsViewContext(CollectionsViewContextView view) : base(view, false)
        {
            _view = view;
        }

        protected override void MapBindings()
        {
            injectionBinder.SafeBind<IAlbumViewManager>().ToValue(_view.AlbumViewManager).ToSingleton().CrossContext();
            injectionBinder.SafeBind<IAlbumPageTurnerHandler>().ToValue(new AlbumPageTurnerHandler(_view.AlbumPageTurner)).ToSingleton().CrossContext();
            injectionBinder.SafeBind<IAlbumPageTutorialViewManager>().ToValue(_view.AlbumPageTutorialViewManager).ToSingleton().CrossContext();
            injectionBinder.SafeBind<ICardSetScrollerView>().ToValue(_view.CardSetScrollerView).ToSingleton().CrossContext();

            mediationBinder.Bind<AlbumViewManager>().To<AlbumViewMediator>();
        }
    }
}
