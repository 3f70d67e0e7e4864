/*
 * The listeners receive one PirateAvatarLocationType, which comes from
 * PirateKings.Game.MyPirateAvatar.DataTypes, each time the signal is dispatched.
 */
using PirateKings.Game.MyPirateAvatar.DataTypes;
using strange.extensions.signal.impl;

namespace PirateKings.Framework.Signals.PirateAvatars
{
    public class PlayerPirateAvatarLocationChangedSignal : Signal<PirateAvatarLocationType>
    {
        public PlayerPirateAvatarLocationChangedSignal()
        {
        }
    }
}
