using strange.extensions.context.impl;

namespace PirateKings.Framework
{
    /// <summary>
    /// The three-chests scene's root: its context pairs the chests view with its mediator.
    /// </summary>
    public class MiniGameAfterPurchase3ChestsContextView : ContextView
    {
        private void Awake()
        {
            var miniGameContext = new MiniGameAfterPurchase3ChestsContext(this);
            context = miniGameContext;
            miniGameContext.Start();
            miniGameContext.Launch();
        }
    }
}
