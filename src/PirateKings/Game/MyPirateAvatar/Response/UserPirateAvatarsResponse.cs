/*
 * Carries the array of a user's pirate avatars as one settable property, with no logic of its own.
 */
using PirateKings.Game.DataTypes;
using PirateKings.Game.Player;
using PirateKings.Game.Player.Vip;
using PirateKings.Game.Trade.AddisonTrade.Pirates;
using PirateKings.Game.Trade.AddisonTrade.Ships;

namespace PirateKings.Game.MyPirateAvatar.Response
{
    public class UserPirateAvatarsResponse
    {
        public UserPirateAvatar[] UserPirateAvatars
        {
            get;
            set;
        }
    }
}
