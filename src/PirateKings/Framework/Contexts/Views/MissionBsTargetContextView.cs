using strange.extensions.context.impl;

namespace PirateKings.Framework.Contexts.Views
{
    /// <summary>
    /// The root of a bomb strike target scene; its children are the target's controller and items.
    /// </summary>
    public class MissionBsTargetContextView : ContextView
    {
        private void Awake()
        {
            context = new MissionBsTargetContext(this);
        }
    }
}
