/*
 * Reveals an avatar the player received. The start method checks the avatar in the service
 * locator's inventory and asks it for the icon visuals asynchronously. The callback raises
 * AvatarAssetsRetrieved, sets the face and flag, then runs a coroutine that fires the reveal
 * trigger and waits for the state to end. AvatarRevealAnimationFinished reports true after the
 * reveal and false on every early exit.
 */
using System;
using System.Collections;
using MideRel;
using MideRel.Extensions;
using PirateKings.Framework.DataTypes;
using PirateKings.Game.MyPirateAvatar.DataTypes;
using PirateKings.Game.MyPirateAvatar.Inventory;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework
{
    /// <summary>
    /// Reveals an avatar the player received: fetches its face and flag from the avatars inventory,
    /// then plays the reveal. The reveal ends unsuccessful when the avatar or its assets are
    /// missing.
    /// </summary>
    public class AvatarReceiveSequenceManager : MonoBehaviour
    {
        private const string REVEAL_TRIGGER_NAME = "reveal";

        [SerializeField] private Image _avatarFace;
        [SerializeField] private RawImage _avatarFlag;
        [SerializeField] private Animator _revealAnimator;

        public event Action<bool> AvatarRevealAnimationFinished;
        public event Action AvatarAssetsRetrieved;

        public void StartPirateAvatarReceivedSequence(PirateAvatarReceiveSequenceData data)
        {
            IPirateAvatarsInventory inventory = JellyServiceLocator.PirateAvatarsInventory;
            // Even on this early exit AvatarAssetsRetrieved still fires, so callers waiting for
            // assets are released before the false result.
            if (data == null || !inventory.IsAvatarExists(data.PirateAvatarId))
            {
                AvatarAssetsRetrieved.SafeInvoke();
                AvatarRevealAnimationFinished.SafeInvoke(false);
                return;
            }

            inventory[data.PirateAvatarId].GetIconsVisualDataAsync(OnAssetsRetrieved);
        }

        private void OnAssetsRetrieved(PirateAvatarsInventoryCallResultType result, PirateAvatarIconsVisualData icons)
        {
            AvatarAssetsRetrieved.SafeInvoke();
            // Only a bundle download error stops the reveal; any other result goes on to use the
            // icons.
            if (result == PirateAvatarsInventoryCallResultType.ErrorDownloadingBundle)
            {
                AvatarRevealAnimationFinished.SafeInvoke(false);
                return;
            }

            _avatarFace.sprite = icons.PirateFaceSprite;
            _avatarFlag.texture = icons.PirateFlagTexture;
            StartCoroutine(PlayReveal());
        }

        private IEnumerator PlayReveal()
        {
            _revealAnimator.SetTrigger(REVEAL_TRIGGER_NAME);
            // One frame lets the animator enter the reveal state before it is checked.
            yield return null;
            // The loop polls each frame until layer 0 leaves the state named like the trigger. If
            // that state is never entered, the loop ends at once and the reveal still reports
            // true.
            while (_revealAnimator.GetCurrentAnimatorStateInfo(0).IsName(REVEAL_TRIGGER_NAME))
            {
                yield return null;
            }

            AvatarRevealAnimationFinished.SafeInvoke(true);
        }
    }
}
