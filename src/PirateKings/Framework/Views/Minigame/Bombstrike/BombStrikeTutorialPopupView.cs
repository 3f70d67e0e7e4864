/*
 * Runs a slide-based tutorial popup: it fades in and out through its own Animator, shows one slide
 * at a time and passes clicks on as events.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Framework.Views.Minigame.Bombstrike {
    public class BombStrikeTutorialPopupView : View {
        const string FADEOUT_TRIGGER = "FadeOut";
        const string FADEIN_TRIGGER = "FadeIn";

        [SerializeField]
        GameObject[] _slides;

        Animator _animator; 

        
        public int NumberOfSlides => _slides.Length;

        public event Action Clicked;
        public event Action InfoButtonClicked;


        protected override void Awake() {
            base.Awake(); 
            
            // The Animator is read from this GameObject in Awake, so Show and Hide need one on the
            // same object.
            _animator = GetComponent<Animator>();
        }


        public void Show() {
            _animator.TrySetTrigger(FADEIN_TRIGGER);
        }


        public void Hide() {
            _animator.TrySetTrigger(FADEOUT_TRIGGER);
        }


        public void SwitchSlide(int slideToShowIndex) {
            // Every slide with a different index is hidden, so an index outside
            // 0..NumberOfSlides-1 hides them all.
            for (var i = 0; i < _slides.Length; i++) {
                var slidewntToShow = i == slideToShowIndex;
                _slides[i].SetActive(slidewntToShow);
            }
        }


        public void OnClicked() {
            Clicked.SafeInvoke();
        }


        public void OnInfoButtonClicked() {
            InfoButtonClicked.SafeInvoke();
        } 
    }
}
