using System;
using MideRel.DownloadableContent.EventArguments;
using MideRel.Extensions;
using PirateKings.Game.MyPirateAvatar.Inventory;
using UnityEngine;

namespace PirateKings.Game.MyPirateAvatar.DataTypes
{
    /// <summary>
    /// An avatar known to the game: one the player owns, or one seen on another player.
    /// </summary>
    public class PirateAvatar
    {
        private static PirateAvatarIconsVisualData _blankIcons;

        public PirateAvatar(string id, string category, bool isPresentInPlayerInventory, int bundleVersion)
        {
            Id = id;
            Category = category;
            IsPresentInPlayerInventory = isPresentInPlayerInventory;
            BundleVersion = bundleVersion;
        }

        public string Id { get; private set; }
        public string Category { get; private set; }
        public bool IsPresentInPlayerInventory { get; private set; }
        public int BundleVersion { get; private set; }

        /// <summary>
        /// The icons come from the avatar's icons bundle, which this build has no source to
        /// download: the answer says so and carries blank icons, so the callers' flag and face
        /// slots stay empty.
        /// </summary>
        public void GetIconsVisualDataAsync(Action<PirateAvatarsInventoryCallResultType, PirateAvatarIconsVisualData> callback, Action<DownloadProgressEventArgs> downloadProgress = null)
        {
            if (_blankIcons == null)
            {
                var blank = new Texture2D(1, 1);
                _blankIcons = new PirateAvatarIconsVisualData(blank, Sprite.Create(blank, new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f)));
            }

            callback.SafeInvoke(PirateAvatarsInventoryCallResultType.ErrorDownloadingBundle, _blankIcons);
        }
    }
}
