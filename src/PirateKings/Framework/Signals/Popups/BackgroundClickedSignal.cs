/*
 * The payload is the BackgroundType nested in StrangeUguiDarkBackgrounds, named here through its
 * full outer-class qualifier.
 */
using PirateKings.GUI.Darkbackground;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class BackgroundClickedSignal : Signal<StrangeUguiDarkBackgrounds.BackgroundType>
    {
        public BackgroundClickedSignal()
        {
        }
    }
}
