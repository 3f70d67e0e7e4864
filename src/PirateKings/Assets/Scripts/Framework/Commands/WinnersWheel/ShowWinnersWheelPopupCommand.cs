/*
 * Runs a retained coroutine that downloads the campaign's optional popup pictures through the file
 * cache and turns each into a sprite. It then opens the time-up popup or the info popup with those
 * sprites. The background is downloaded first and the button second, each only when its URL is
 * non-empty. For a finished campaign with an active wheel, the wheel's hide animation starts and
 * the view is disposed when it resolves. The command is released at the end of the coroutine.
 */
using System.Collections;
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using PirateKings.Assets.Scripts.Framework.Managers.WinnersWheel;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Managers.Caching;
using strange.extensions.command.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Commands.WinnersWheel
{
    /// <summary>
    /// Shows the winners wheel info popup, or the time-up popup when the campaign has finished,
    /// with the campaign's pictures (a picture that is not there or does not download leaves the
    /// popup's own). After the time-up popup the wheel is hidden and removed.
    /// </summary>
    public class ShowWinnersWheelPopupCommand : Command
    {
        /// <summary>
        /// Holds both picture URLs and the IsCampaignFinished flag that picks the popup.
        /// </summary>
        private readonly WinnersWheelPopupsUrlData _urls;
        /// <summary>
        /// Stays null when its URL is empty or the download fails, and the popup then gets null for
        /// it.
        /// </summary>
        private Sprite _backgroundImage;
        private Sprite _buttonImage;

        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        [Inject]
        public IFileCacheManager FileCacheManager { get; set; }

        [Inject]
        public IPopupManager PopupManager { get; set; }

        [Inject]
        public IWinnersWheelViewManager WinnersWheelViewManager { get; set; }

        public ShowWinnersWheelPopupCommand(WinnersWheelPopupsUrlData urls)
        {
            _urls = urls;
        }

        public override void Execute()
        {
            Retain();
            // A coroutine is needed because the downloads yield. Retain keeps the command alive
            // until ShowPopup reaches Release.
            CoroutineService.StartCoroutine(ShowPopup());
        }

        private IEnumerator ShowPopup()
        {
            if (!string.IsNullOrEmpty(_urls.PopupBackgroundImageUrl))
            {
                // Yielding on the started coroutine waits until GetTexture completes, so the
                // callback has set the field before the next step runs.
                yield return CoroutineService.StartCoroutine(FileCacheManager.GetTexture(_urls.PopupBackgroundImageUrl, (texture, success) => _backgroundImage = ToSprite(texture, success)));
            }
            if (!string.IsNullOrEmpty(_urls.PopupButtonImageUrl))
            {
                // The button download starts only after the background one is done, so the two run
                // one after the other.
                yield return CoroutineService.StartCoroutine(FileCacheManager.GetTexture(_urls.PopupButtonImageUrl, (texture, success) => _buttonImage = ToSprite(texture, success)));
            }

            var visualData = new WinnersWheelPopupVisualData { PopupBackgroundImage = _backgroundImage, PopupButtonImage = _buttonImage };
            // The same visual data goes to both popups. Only the popup name depends on
            // IsCampaignFinished.
            PopupManager.ShowPopup(_urls.IsCampaignFinished ? PopupNamesType.WinnersWheelTimeUp : PopupNamesType.WinnersWheelInfo, visualData);

            if (_urls.IsCampaignFinished && WinnersWheelViewManager.IsWinnersWheelActive)
            {
                // Disposal is chained on the hide promise, so the view is removed only after the
                // animation resolves.
                WinnersWheelViewManager.PlayHideAnimation().Done(WinnersWheelViewManager.DisposeWinnersWheelView);
            }
            // Release runs right after the hide starts, without waiting for the hide or the
            // disposal.
            Release();
        }

        private static Sprite ToSprite(Texture2D texture, bool success)
        {
            // The sprite covers the whole texture and is pivoted at its centre. When success is
            // false, the texture is not read and null is returned.
            return success ? Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f)) : null;
        }
    }
}
