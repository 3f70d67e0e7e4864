/*
 * Unity view that creates a PreloginContext bound to itself when the component wakes.
 */
using strange.extensions.context.impl;

namespace PirateKings.Framework.Views
{
    public class PreloginContextView : ContextView
    {
        private void Awake()
        {
            context = new PreloginContext(this);
        }
    }
}
