/*
 * Hosts the gifts screen inside the top wood bar. SetContent activates either the send or the
 * collect content. The show and hide coroutines fire animator triggers and return after one frame.
 */
using System.Collections;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Assets.Scripts.GUI.TopWoodBar.Gifts;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Gifting
{
    /// <summary>
    /// The gifts screen: the send content or the collect content, shown and hidden through the
    /// animator. Its wood bar buttons are its two parts in GiftsViewContentType order, Collect
    /// pressed.
    /// </summary>
    public class GiftsView : View, ITopWoodBarContent
    {
        /// <summary>
        /// Trigger names in the screen's animator.
        /// </summary>
        private const string SHOW_CONTENT_TRIGGER = "ShowContent";
        private const string HIDE_CONTENT_TRIGGER = "HideContent";

        [SerializeField] private Sprite _topWoodBarIcon;
        [SerializeField] private Animator _animator;
        [SerializeField] private GameObject _sendContent;
        [SerializeField] private GameObject _collectContent;

        public Sprite TopWoodBarIcon
        {
            get { return _topWoodBarIcon; }
        }

        public List<TopWoodBarButtonData> Buttons
        {
            // A new list is built on every read, with Send before Collect and Collect pressed.
            get
            {
                return new List<TopWoodBarButtonData>
                {
                    new TopWoodBarButtonData { Text = GiftsViewContentType.Send.ToString() },
                    new TopWoodBarButtonData { Text = GiftsViewContentType.Collect.ToString(), IsPressed = true }
                };
            }
        }

        public void SetContent(GiftsViewContentType contentType)
        {
            // Exactly one of the two contents is active for a given type.
            _sendContent.SetActive(contentType == GiftsViewContentType.Send);
            _collectContent.SetActive(contentType == GiftsViewContentType.Collect);
        }

        public IEnumerator ShowContent()
        {
            _animator.TrySetTrigger(SHOW_CONTENT_TRIGGER);
            // Waits one frame only; the animation itself is not awaited.
            yield return null;
        }

        public IEnumerator HideContent()
        {
            _animator.TrySetTrigger(HIDE_CONTENT_TRIGGER);
            yield return null;
        }
    }
}
