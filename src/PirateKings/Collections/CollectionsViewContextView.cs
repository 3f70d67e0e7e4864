/*
 * Sets up the album scene's dependency context when the scene object wakes. It creates a
 * CollectionsViewContext around this view, stores it as the view's context, then starts and
 * launches it. The four serialized references are assigned in the scene and exposed read-only, so
 * the context can reach the album's views through this object.
 */
using PirateKings.Collections.Views;
using PirateKings.Collections.Views.CardSetPage;
using strange.extensions.context.impl;
using UnityEngine;

namespace PirateKings.Collections
{
    /// <summary>
    /// The album scene's root: its context binds the album's views for the collections commands.
    /// </summary>
    public class CollectionsViewContextView : ContextView
    {
        [SerializeField] private CardSetScrollerView _cardSetScrollerView;
        [SerializeField] private AlbumPageTurner _albumPageTurner;
        [SerializeField] private AlbumPageTutorialViewManager _albumPageTutorialViewManager;
        [SerializeField] private AlbumViewManager _albumViewManager;

        public CardSetScrollerView CardSetScrollerView
        {
            get { return _cardSetScrollerView; }
        }

        public AlbumPageTurner AlbumPageTurner
        {
            get { return _albumPageTurner; }
        }

        public AlbumPageTutorialViewManager AlbumPageTutorialViewManager
        {
            get { return _albumPageTutorialViewManager; }
        }

        public AlbumViewManager AlbumViewManager
        {
            get { return _albumViewManager; }
        }

        private void Awake()
        {
            // Start comes before Launch, so the context is set up first and only then set going.
            CollectionsViewContext collectionsViewContext = new CollectionsViewContext(this);
            context = collectionsViewContext;
            collectionsViewContext.Start();
            collectionsViewContext.Launch();
        }
    }
}
