using System;
using MideRel.Extensions;
using PirateKings.Framework.DataTypes;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Challenges
{
    /// <summary>
    /// The tournament popup, with the tournament's points art.
    /// </summary>
    public class TournamentPopupView : View
    {
        [SerializeField] private Button _closeButton;
        [SerializeField] private Image _pointsIcon;

        public event Action CloseButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _closeButton.onClick.AddListener(() => CloseButtonClicked.SafeInvoke());
        }

        /// <summary>
        /// Without visual data the icon keeps its sprite.
        /// </summary>
        public void InitializeView(TournamentVisualData visualData)
        {
            if (visualData != null)
            {
                _pointsIcon.sprite = visualData.PointsBigSprite;
            }
        }
    }
}
