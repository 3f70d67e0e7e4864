/*
 * On Awake, builds a PowerupContext for this view and starts it at once.
 */
using strange.extensions.context.impl;

public class PowerupContextView : ContextView
{
    private void Awake()
    {
        context = new PirateKings.Framework.PowerupContext(this);
        context.Start();
    }
}
