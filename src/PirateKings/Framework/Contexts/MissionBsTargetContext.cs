using PirateKings.Assets.Scripts.Framework.Mediators.Missions.BombStrikeTarget;
using PirateKings.Assets.Scripts.Framework.Views.Missions.BombStrikeTarget;
using UnityEngine;

namespace PirateKings.Framework.Contexts
{
    /// <summary>
    /// The context of a bomb strike target scene (plain or boss). It starts as it is made; the
    /// target's controller and item views register with it and get the mission's shared bindings.
    /// </summary>
    public class MissionBsTargetContext : MissionTargetContextBase
    {
        public MissionBsTargetContext(MonoBehaviour view) : base(view, true)
        {
        }

        protected override void MapBindings()
        {
            base.MapBindings();
            mediationBinder.Bind<BsTargetItemView>().To<BsTargetItemMediator>();
        }
    }
}
