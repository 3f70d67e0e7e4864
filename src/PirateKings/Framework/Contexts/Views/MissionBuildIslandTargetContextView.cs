/*
 * Unity scene root for the build-island mission target. It holds serialized references to the
 * island, shop, UI and camera components and exposes them through interfaces for the context to
 * bind. On Awake it creates the context, assigns it to the inherited context field, and then
 * starts and launches it, so the bindings are mapped before the island data is filled.
 */
using PirateKings.Framework.Managers.Missions.BuildIsland;
using PirateKings.Framework.Views.BuildIsland;
using strange.extensions.context.impl;
using UnityEngine;

namespace PirateKings.Framework.Contexts.Views
{
    /// <summary>
    /// The root of the build-island target scene, holding the island, its shop, the UI and the
    /// camera that its context shares.
    /// </summary>
    public class MissionBuildIslandTargetContextView : ContextView
    {
        [SerializeField] private IslandView _islandView;
        [SerializeField] private BuildIslandShopView _buildIslandShopView;
        [SerializeField] private BuildIslandUiManager _buildIslandUiManager;
        [SerializeField] private BuildIslandCameraManager _buildIslandCameraManager;

        public IIslandView IslandView
        {
            get { return _islandView; }
        }

        public IBuildIslandShopView BuildIslandShopView
        {
            get { return _buildIslandShopView; }
        }

        public IBuildIslandUiManager BuildIslandUiManager
        {
            get { return _buildIslandUiManager; }
        }

        public IBuildIslandCameraManager BuildIslandCameraManager
        {
            get { return _buildIslandCameraManager; }
        }

        private void Awake()
        {
            // Unity has set the serialized fields before Awake runs, so they are ready when
            // MapBindings reads them through the properties.
            var targetContext = new MissionBuildIslandTargetContext(this);
            context = targetContext;
            targetContext.Start();
            targetContext.Launch();
        }
    }
}
