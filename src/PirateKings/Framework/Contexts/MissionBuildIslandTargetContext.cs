/*
 * Sets up injection for the build-island mission target scene. MapBindings puts one
 * BuildIslandData instance behind both its read and write interfaces and exposes the view's
 * island, shop, UI and camera components. Launch then fills that data from the injected
 * BuildIslandMissionTargetData and dispatches IslandDataInitializedSignal, which runs
 * SetupBuildIslandSceneCommand. MapBindings must therefore run before Launch.
 */
using PirateKings.Framework.Commands.Missions.BuildIsland;
using PirateKings.Framework.Contexts.Views;
using PirateKings.Framework.DataTypes.BuildIsland;
using PirateKings.Framework.DataTypes.Missions.BuildIslandTarget;
using PirateKings.Framework.Managers.Missions.BuildIsland;
using PirateKings.Framework.Signals.Missions.BuildIsland;
using PirateKings.Framework.Views.BuildIsland;

namespace PirateKings.Framework.Contexts
{
    /// <summary>
    /// The context of the build-island target scene: the island's data and the scene's views are
    /// bound here; launching fills the island data from the target and sets the scene up.
    /// </summary>
    public class MissionBuildIslandTargetContext : MissionTargetContextBase
    {
        /// <summary>
        /// Kept so MapBindings, which runs when the context is started after construction, can read
        /// the scene components off the view.
        /// </summary>
        private readonly MissionBuildIslandTargetContextView _view;

        public MissionBuildIslandTargetContext(MissionBuildIslandTargetContextView view) : base(view, false)
        {
            _view = view;
        }

        protected override void MapBindings()
        {
            base.MapBindings();
            // One instance backs both interfaces, so anything written through IIslandDataWrite is
            // seen by everything injected with IIslandDataRead.
            var islandData = new BuildIslandData();
            injectionBinder.Bind<IIslandDataRead>().ToValue(islandData).ToSingleton();
            injectionBinder.Bind<IIslandDataWrite>().ToValue(islandData).ToSingleton();
            injectionBinder.Bind<IIslandView>().ToValue(_view.IslandView).ToSingleton();
            injectionBinder.Bind<IBuildIslandShopView>().ToValue(_view.BuildIslandShopView).ToSingleton();
            injectionBinder.Bind<IBuildIslandUiManager>().ToValue(_view.BuildIslandUiManager).ToSingleton();
            injectionBinder.Bind<IBuildIslandCameraManager>().ToValue(_view.BuildIslandCameraManager).ToSingleton();

            // IslandDataUpdatedSignal gets no command below, so dispatching it reaches only direct
            // listeners.
            injectionBinder.SafeBind<IslandDataInitializedSignal>().ToSingleton();
            injectionBinder.SafeBind<IslandDataUpdatedSignal>().ToSingleton();
            injectionBinder.SafeBind<UpgradeIslandItemSignal>().ToSingleton();
            commandBinder.Bind<IslandDataInitializedSignal>().To<SetupBuildIslandSceneCommand>();
            commandBinder.Bind<UpgradeIslandItemSignal>().To<UpgradeIslandItemCommand>();
        }

        public override void Launch()
        {
            // BuildIslandMissionTargetData is not bound in this class, so it must come from the
            // base mappings or a cross-context binding.
            var targetData = injectionBinder.GetInstance<BuildIslandMissionTargetData>();
            injectionBinder.GetInstance<IIslandDataWrite>().InitData(targetData.IslandBundlePackage, targetData.IslandItems, targetData.IslandLevel);
            // Dispatching only after InitData means the setup command always sees filled island
            // data.
            injectionBinder.GetInstance<IslandDataInitializedSignal>().Dispatch();
        }
    }
}
