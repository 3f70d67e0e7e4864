/*
 * Collects the pirate avatars seen in server responses and registers each one in the shared pirate
 * avatar inventory reached through the service locator. Each public handler reads avatar ids and
 * bundle versions from its response type and passes them to one of two private helpers. The
 * non-player helper skips any id the inventory already knows, so the same avatar seen again in
 * later responses adds nothing. The player helper skips only an avatar already marked as present
 * in the player's inventory, so an avatar first seen on another player can still be added as the
 * player's own. Null responses are ignored.
 */
using Assets.Scripts.Web_Service.ServerObjects.Responses;
using MideRel;
using PirateKings.Game.MyPirateAvatar.DataTypes;
using PirateKings.Game.MyPirateAvatar.Inventory;
using System;
using System.Linq;

namespace PirateKings.Game.MyPirateAvatar.Response
{
    public class CkmClientPirateAvatarResponseHandler : ICkmClientPirateAvatarResponseHandler
    {
        public void HandleGenericResponse(BaseServerResponse response)
        {
            if (response == null)
            {
                return;
            }

            // The cash king is optional; both PlayerState and CashKing are checked before its
            // avatar is read.
            if (response.PlayerState != null && response.PlayerState.CashKing != null)
            {
                SimplePlayer cashKing = response.PlayerState.CashKing;
                string pirateAvatar = cashKing.PirateAvatar;
                int pirateBundleVersion = cashKing.PirateAvatarVer;
                this.AddNonPlayerAvatar(pirateAvatar, pirateBundleVersion);
            }

            // A null news array and an empty one both end the method here.
            if (response.News == null || response.News.Length == 0)
                return;

            for (int index = 0; index < response.News.Length; ++index)
            {
                NewsItem newsItem = response.News[index];
                string pirateAvatar = newsItem.ByWhom.PirateAvatar;
                int pirateBundleVersion = newsItem.ByWhom.PirateAvatarVer;
                this.AddNonPlayerAvatar(pirateAvatar, pirateBundleVersion);
            }
        }
        
        public void HandleBuyPirateAvatarResponse(BuyPirateAvatarResponse response)
        {
            // Invalid purchases are dropped, so a failed buy adds nothing to the inventory.
            if (response == null || !response.IsValid)
            {
                return;
            }

            string pirateAvatar = response.PirateAvatar;
            string level = response.Level;
            int pirateBundleVersion = response.Version;
            
            this.AddPlayerAvatar(pirateAvatar, level, pirateBundleVersion);
        }

        public void HandleLoginResponse(LoginResponse response)
        {
            if (response == null)
            {
                return;
            }

            // The current friends list is scanned on every login, copied to an array so the shared
            // array helper can walk it.
            this.ProceedSimplePlayerArray(JellyServiceLocator.FriendsManager.Friends.ToArray());

            // Stored attack or steal data is optional; when it is present, its random target and
            // its revenge list are each handled on their own.
            if(response.StoredAttackOrSteal != null)
            {
                SimplePlayer randomAttackTarget = response.StoredAttackOrSteal.RandomAttackTarget;
                if (randomAttackTarget != null)
                {
                    this.AddNonPlayerAvatar(randomAttackTarget.PirateAvatar, randomAttackTarget.PirateAvatarVer);
                }

                this.ProceedSimplePlayerArray(response.StoredAttackOrSteal.RevengeList);
            }
        }

        public void HandleStealResponse(StealResponse response)
        {
            if (response == null)
            {
                return;
            }

            this.ProceedSimplePlayerArray(response.IslandIdentities);
        }

        public void HandleSpinWheelResponse(SpinWheelResponse spinWheelResponse)
        {
            if (spinWheelResponse == null)
            {
                return;
            }

            if (spinWheelResponse.RandomAttackTarget != null)
            {
                string pirateAvatar = spinWheelResponse.RandomAttackTarget.PirateAvatar;
                int pirateBundleVersion = spinWheelResponse.RandomAttackTarget.PirateAvatarVer;
                this.AddNonPlayerAvatar(pirateAvatar, pirateBundleVersion);
            }

            this.ProceedSimplePlayerArray(spinWheelResponse.RevengeList);
        }

        private void ProceedSimplePlayerArray(SimplePlayer[] simplePlayers)
        {
            // Null and empty arrays are both skipped.
            if(simplePlayers != null && simplePlayers.Length > 0)
            {
                foreach (SimplePlayer revenge in simplePlayers)
                {
                    this.AddNonPlayerAvatar(revenge.PirateAvatar, revenge.PirateAvatarVer);
                }
            }
        }

        private void AddPlayerAvatar(string avatarId, string category, int bundleVersion = 1)
        {
            IPirateAvatarsInventory avatarsInventory = JellyServiceLocator.PirateAvatarsInventory;

            // Returns early only when the avatar exists and is already owned; an avatar known only
            // as another player's falls through and is added for the player.
            if (avatarsInventory.IsAvatarExists(avatarId))
            {
                var pirateAvatar = avatarsInventory[avatarId];
                if(pirateAvatar.IsPresentInPlayerInventory)
                {
                    return;
                }
            }
            JellyServiceLocator.PirateAvatarsInventory.AddPlayerAvatar(avatarId, category, true, bundleVersion);
        }

        private void AddNonPlayerAvatar(string avatarId, int bundleVersion = 1)
        {
            // Versions below 1, such as 0 or -3, are raised to 1 before being stored.
            int bundleVersion1 = Math.Max(1, bundleVersion);
            IPirateAvatarsInventory avatarsInventory = JellyServiceLocator.PirateAvatarsInventory;

            // The first sighting wins: an id already in the inventory keeps the version it was
            // first registered with, even if this response carries a newer one.
            if (avatarsInventory.IsAvatarExists(avatarId))
            {
                return;
            }
            JellyServiceLocator.PirateAvatarsInventory.AddNonPlayerAvatar(avatarId, bundleVersion1);
        }
    }
}
