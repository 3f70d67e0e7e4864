/*
 * Newtonsoft attributes map a JSON object with a nested "currency" object onto these two classes,
 * so deserializing yields the user's currency code, its offset and both USD exchange rates.
 */
using Newtonsoft.Json;

namespace PirateKings.Facebook.Responses.DataTypes
{
	public class FacebookCurrencyResponse
	{
		[JsonProperty(PropertyName = "currency")]
		public FacebookCurrency Currency { get; set; }
	}

	public class FacebookCurrency
	{
		[JsonProperty(PropertyName = "currency_offset")]
		public int CurrencyOffset { get; set; }

		/// <summary>
		/// Both rates are float, so deserialized values keep only single precision.
		/// </summary>
		[JsonProperty(PropertyName = "usd_exchange")]
		public float UsdExchange { get; set; }

		[JsonProperty(PropertyName = "usd_exchange_inverse")]
		public float UsdExchangeInverse { get; set; }

		[JsonProperty(PropertyName = "user_currency")]
		public string UserCurrency { get; set; }
	}
}
