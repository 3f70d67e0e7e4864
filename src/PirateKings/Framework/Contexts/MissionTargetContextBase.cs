/*
 * Abstract base for mission-target contexts that adds no bindings of its own and only passes the
 * view and mapping flag to the base context.
 */
using UnityEngine;

namespace PirateKings.Framework.Contexts
{
    public abstract class MissionTargetContextBase : BaseMvcsContext
    {
        protected MissionTargetContextBase(MonoBehaviour view, bool autoMapping) : base(view, autoMapping)
        {
        }

        protected override void MapBindings()
        {
            base.MapBindings();
        }
    }
}
