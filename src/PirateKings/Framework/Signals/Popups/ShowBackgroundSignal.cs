/*
 * The payload is a BackgroundType followed by two bools; the using static directive lets
 * BackgroundType appear without its StrangeUguiDarkBackgrounds qualifier.
 */
using PirateKings.GUI.Darkbackground;
using static PirateKings.GUI.Darkbackground.StrangeUguiDarkBackgrounds;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.Popups
{
    public class ShowBackgroundSignal : Signal<BackgroundType,bool,bool>
    {
        public ShowBackgroundSignal()
        {

        }
    }
}
