/*
 * Named formatting styles for cash amounts, from general shortening to race-specific displays.
 */
namespace PirateKings.Assets.Scripts.Framework.Helpers.CashDisplay
{
	public enum CashFormatType
	{
		Max4Digits,
		MillionsOnly,
		OneDigitAfterDecimalPoint,
		RaceScoreTooltip,
		RaceMiles,
		RaceBetAmount,
		RaceChestTooltip
	}
}
