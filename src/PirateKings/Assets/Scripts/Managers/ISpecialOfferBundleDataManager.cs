/*
 * Holds the current special offer. SetupSpecialOffer takes a SpecialOfferPremiumPackage and
 * SetupNoSpecialOffer sets the no-offer state. The getters report the offer's items, image,
 * validity, flags, colours, ids and analytics JSON. It also computes the remaining time in
 * seconds, records whether a one-time offer was bought, and exposes when and what reminder push to
 * send.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Store;

namespace PirateKings.Assets.Scripts.Managers
{
	public interface ISpecialOfferBundleDataManager
	{
		void SetupNoSpecialOffer();
		void SetupSpecialOffer(SpecialOfferPremiumPackage data);
		int CalculateRemainingTimeSeconds();
		void MarkOneTimeOfferBought();
		List<BundleItem> BundleItems
		{
			get;
		}
		bool IsImageLoaded
		{
			get;
		}
		Sprite ImageSprite
		{
			get;
		}
		bool IsBundleDataValid
		{
			get;
		}
		bool HasSpecialOffer
		{
			get;
		}
		bool IsOneTimeOffer
		{
			get;
		}
		bool IsTimeLimited
		{
			get;
		}
		bool IsBanner
		{
			get;
		}
		/// <summary>
		/// Both button colours are nullable, so callers must handle a missing value.
		/// </summary>
		Color? LightestButtonColor
		{
			get;
		}
		Color? DarkestButtonColor
		{
			get;
		}
		string ExternalId
		{
			get;
		}
		string InternalId
		{
			get;
		}
		bool IsOneTimeOfferBought
		{
			get;
		}
		string BundleAnalyticsJson
		{
			get;
		}

		DateTime SendRemainderPushAt { get; }
		bool ShouldSendRemainder { get; }
		string RemainderPushMessage { get; }
	}
}
