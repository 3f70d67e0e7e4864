/*
 * Drives one navigation button that shows one of two icons. ShowPromo and ShowTournament each turn
 * the button on and set both icons and the timer, so whichever of them ran last decides what is
 * shown. Hide turns off only the button and leaves the icons and timer as they were, so the next
 * Show call restores them.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.NavButtons
{
    /// <summary>
    /// The navigation icon that shows either the promotion or the running tournament, with the
    /// tournament's time left.
    /// </summary>
    public class PromoOrTournamentIconView : View
    {
        [SerializeField] private Button _button;
        [SerializeField] private GameObject _promoIcon;
        [SerializeField] private GameObject _tournamentIcon;
        [SerializeField] private ShopTimer _tournamentTimer;

        public event Action ButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(() => ButtonClicked.SafeInvoke());
        }

        public void ShowPromo()
        {
            _button.gameObject.SetActive(true);
            _promoIcon.SetActive(true);
            _tournamentIcon.SetActive(false);
            _tournamentTimer.Hide();
        }

        public void ShowTournament(long remainingTimeInSec)
        {
            _button.gameObject.SetActive(true);
            _promoIcon.SetActive(false);
            _tournamentIcon.SetActive(true);
            _tournamentTimer.Show();
            // Show runs before Initialize, which receives the remaining seconds and a false flag
            // whose effect belongs to ShopTimer.
            _tournamentTimer.Initialize(remainingTimeInSec, false);
        }

        public void Hide()
        {
            _button.gameObject.SetActive(false);
        }
    }
}
