using PirateKings.Collections.Views;
using strange.extensions.context.impl;
using UnityEngine;

namespace PirateKings.Collections
{
    /// <summary>
    /// The pack display scene's root: its context binds the pack opening view and the rewards
    /// manager for the open packs command.
    /// </summary>
    public class CollectionsPackDisplayContextView : ContextView
    {
        [SerializeField] private CollectionPackOpeningView _collectionPackOpeningView;
        [SerializeField] private CollectionsRewardsManager _collectionsRewardsManager;

        public CollectionPackOpeningView CollectionPackOpeningView
        {
            get { return _collectionPackOpeningView; }
        }

        public CollectionsRewardsManager CollectionsRewardsManager
        {
            get { return _collectionsRewardsManager; }
        }

        private void Awake()
        {
            CollectionsPackDisplayContext packDisplayContext = new CollectionsPackDisplayContext(this);
            context = packDisplayContext;
            packDisplayContext.Start();
            packDisplayContext.Launch();
        }
    }
}
