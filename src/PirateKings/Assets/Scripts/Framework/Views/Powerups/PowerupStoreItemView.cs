/*
 * Renders one timed powerup in the store and switches it between a purchasable state and a running
 * state. SetView fills the static texts, and SetItemPrice writes the price and records whether a
 * discount applies. StartPowerup and StopPowerup toggle the timer, the clock, the buy button and
 * the background sprite between the two states. StopPowerup restores the sale badge from the flag
 * that SetItemPrice saved, so the price should be set before a powerup stops.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups;
using PirateKings.Framework.Helpers;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Powerups
{
	public class PowerupStoreItemView : View
	{
		[SerializeField] private TMPro.TextMeshProUGUI _name;
		[SerializeField] private TMPro.TextMeshProUGUI _description;
		[SerializeField] private TMPro.TextMeshProUGUI _price;
		[SerializeField] private TMPro.TextMeshProUGUI _durationText;
		[SerializeField] private GameObject _duration;
		[SerializeField] private GameObject _timer;
		[SerializeField] private GameObject _buyButton;
		[SerializeField] private StopWatch _stopWatch;
		[SerializeField] private UnityEngine.UI.Image _background;
		[SerializeField] private Sprite _activeBgImage;
		[SerializeField] private Sprite _disabledBgImage;
		[SerializeField] private DurationClock _clock;
		[SerializeField] private GameObject _sale;
		[SerializeField] private TextMeshProUGUI _discountText;
		[SerializeField] private TextMeshProUGUI _oldPrice;
		[SerializeField] private GameObject _oldPriceContainer;
		[SerializeField] private UnityEngine.UI.Image _icon;
		[SerializeField] private TextMeshProUGUI _currency;
		[SerializeField] private TextMeshProUGUI _oldPriceCurrency;

		public event Action BuyButtonClicked;

		public GameObject Icon => _icon.gameObject;
		public PowerupType PowerupType { get; set; }

		/// <summary>
		/// True when the item's discount is above zero. StopPowerup reads it back to decide whether
		/// the sale badge reappears.
		/// </summary>
		private bool _isSale;

		public void SetView(TimedPowerup powerupData, Sprite icon)
		{
			_name.text = powerupData.Name;
			_description.text = powerupData.Description;
			_icon.sprite = icon;

			_durationText.text = TimersTimeDefaultFormatHelper.GetFormatedTime(powerupData.DurationInSeconds);
		}

		public void BuyButtonClickedHandler()
		{
			BuyButtonClicked.SafeInvoke();
		}

		public void StopPowerup()
		{
			_timer.SetActive(false);
			_buyButton.SetActive(true);

			if (_sale != null)
			{
				_sale.SetActive(_isSale);
			}
			
			_stopWatch.Stop();
			_clock.Stop();
			_duration.gameObject.SetActive(true);
			_background.sprite = _disabledBgImage;
		}

		/// <summary>
		/// remainingSeconds drives the stopwatch countdown, and the clock also receives
		/// totalDuration, for example 600 seconds left of 1800.
		/// </summary>
		public void StartPowerup(int remainingSeconds, int totalDuration)
		{
			_stopWatch.StartTimer(remainingSeconds);
			_clock.StartTimer(remainingSeconds, totalDuration);
			_timer.SetActive(true);
			_buyButton.SetActive(false);
			_sale.SetActive(false);
			_duration.gameObject.SetActive(false);
			_background.sprite = _activeBgImage;
		}

		public void SetItemPrice(string price, string currency, PremiumItem item)
		{
			// If any of these is missing, the previous price, sale badge and _isSale stay as they
			// were.
			if (_price == null || price == null || currency == null || item == null)
				return;

			_price.text = price;
			_currency.text = currency;

			_isSale = item.ItemDiscountAmount > 0;
			_sale.SetActive(_isSale);
			_oldPriceContainer.SetActive(_isSale);

			if (_isSale)
			{
				// The "N0" format groups digits with no decimals according to the current culture.
				// For example, a discount of 25 reads "25%" and an old price of 1200 reads "1,200"
				// in a comma-grouping culture.
				_discountText.text = $"{item.ItemDiscountAmount.ToString("N0")}%";
				_oldPrice.text = item.OldItemPrice.ToString("N0");

				_oldPriceCurrency.text = currency;
			}
		}
	}
}
