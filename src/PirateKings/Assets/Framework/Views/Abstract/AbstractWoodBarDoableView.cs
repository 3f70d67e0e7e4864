using System.Collections.Generic;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Assets.Framework.Views.Abstract
{
    /// <summary>
    /// Content of the top wood bar that has two buttons, left and right, each showing its own
    /// part of the content; each content names the buttons.
    /// </summary>
    public abstract class AbstractWoodBarDoableView : View, ITopWoodBarContent
    {
        [SerializeField] private Sprite _topWoodBarIcon;
        [SerializeField] private GameObject _leftContent;
        [SerializeField] private GameObject _rightContent;

        public Sprite TopWoodBarIcon
        {
            get { return _topWoodBarIcon; }
        }

        /// <summary>
        /// The left button starts pressed.
        /// </summary>
        public List<TopWoodBarButtonData> Buttons
        {
            get
            {
                return new List<TopWoodBarButtonData>
                {
                    new TopWoodBarButtonData { Text = LeftButtonText, IsPressed = true },
                    new TopWoodBarButtonData { Text = RightButtonText }
                };
            }
        }

        public virtual string LeftButtonText
        {
            get { return string.Empty; }
        }

        public virtual string RightButtonText
        {
            get { return string.Empty; }
        }

        public void ShowLeftContent()
        {
            _leftContent.SetActive(true);
            _rightContent.SetActive(false);
        }

        public void ShowRightContent()
        {
            _leftContent.SetActive(false);
            _rightContent.SetActive(true);
        }
    }
}
