using strange.extensions.context.impl;

namespace PirateKings.Framework
{
    /// <summary>
    /// The pick-until-fail scene's root: its context pairs the egg board with its mediator.
    /// </summary>
    public class MiniGamePickUntilFailContextView : ContextView
    {
        private void Awake()
        {
            var miniGameContext = new MiniGamePickUntilFailContext(this);
            context = miniGameContext;
            miniGameContext.Start();
            miniGameContext.Launch();
        }
    }
}
