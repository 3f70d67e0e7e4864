/*
 * An icon for one set in the scroller. It keeps the set's index from its data and reports that
 * index through Clicked.
 */
using System;
using System.Collections;
using MideRel.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Collections.Views.CardSetPage
{
    public class CardSetScrollerSetIconView : CardSetScrollerBaseIconView
    {
        [SerializeField] private RawImage _icon;

        private int _cardSetIndex;

        public event Action<int> Clicked;

        public void Setup(CardSetScrollerIconData cardSetScrollerIconData)
        {
            _cardSetIndex = cardSetScrollerIconData.CardSetViewModel.Index;
            _icon.texture = cardSetScrollerIconData.CardSetIconAsset.IconTexture;
        }

        public override void OnClicked()
        {
            Clicked.SafeInvoke(_cardSetIndex);
        }

        /// <summary>
        /// The size is applied at once; the speed and curve fields play no part here.
        /// </summary>
        protected override IEnumerator ChangeSizeCoroutine(float size)
        {
            _imageRect.localScale = new Vector2(size, size);
            yield break;
        }

        protected override void OnDestroy()
        {
            // Clearing the event drops the scroller's handler together with the icon.
            Clicked = null;
            base.OnDestroy();
        }
    }
}
