/*
 * Fills a premium store bundle's preset item slots, giving each bundle item an icon and an amount.
 * Awake maps four resource types (cash, spins, slot machine coin and shield) to their sprites.
 * ApplyBundleItems then pairs items with slots by index.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Helpers;
using PirateKings.Framework.DataTypes.Store;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.PremiumStore
{
	public class BundleItemsLayout : MonoBehaviour
	{
		private const string CASH_FORMAT_STRING = "{0:n0}";

		[SerializeField] private Sprite _cashSprite;
		[SerializeField] private Sprite _spinsSprite;
		[SerializeField] private Sprite _shieldSprite;
		[SerializeField] private Sprite _dailyCoinSprite;
		[SerializeField] private BundleItemsLayoutItem[] _itemsLayouts;

		private IDictionary<PlayerResourceType, Sprite> _bundleTypeToSprite = new Dictionary<PlayerResourceType, Sprite>();

		private void Awake()
		{
			_bundleTypeToSprite.Add(PlayerResourceType.Cash, _cashSprite);
			_bundleTypeToSprite.Add(PlayerResourceType.Spins, _spinsSprite);
			_bundleTypeToSprite.Add(PlayerResourceType.SlotMachineCoin, _dailyCoinSprite);
			_bundleTypeToSprite.Add(PlayerResourceType.Shield, _shieldSprite);
		}

		public void ApplyBundleItems(IList<BundleItem> bundleItems)
		{
			for (var i = 0; i < _itemsLayouts.Length; i++)
			{
				// The loop stops at whichever list runs out first. With 4 slots and 2 items, only
				// slots 0 and 1 are filled, and items beyond the slot count are ignored. Slots are
				// only switched on here, never off.
				var isEnoughBundlesLayouts = (i + 1) <= bundleItems.Count;

				if (!isEnoughBundlesLayouts)
				{
					break;
				}

				var menuItem = _itemsLayouts[i];

				var dataItem = bundleItems[i];
				// A resource type missing from the map throws KeyNotFoundException.
				var valuableSprite = _bundleTypeToSprite[dataItem.Valuable];
				var amountText = FormatAmountAccordingValuable(dataItem.Valuable, dataItem.Amount);

				menuItem.SetData(valuableSprite, amountText);
				menuItem.gameObject.SetActive(true);
			}
		}


		/// <summary>
		/// Only cash goes through the period formatting helper. Every other type is written as a
		/// plain number, for example 25 spins becomes "25".
		/// </summary>
		private string FormatAmountAccordingValuable(PlayerResourceType valuable, long amount)
		{
			switch (valuable)
			{
				case PlayerResourceType.Cash:
					return CashAmountFormatHelper.GetStringForAmountWithPeriod(amount);
			}

			return amount.ToString();
		}
	}

	public class BundleItemsLayoutItem : MonoBehaviour
	{
		[SerializeField] private Image _image;
		[SerializeField] private TMPro.TextMeshProUGUI _amountText;

		public void SetData(Sprite sprite, string amountText)
		{
			_image.sprite = sprite;
			_amountText.text = amountText;
		}
	}
}
