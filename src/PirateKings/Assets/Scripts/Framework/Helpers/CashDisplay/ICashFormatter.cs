/*
 * Turns a long amount into display text; each implementation chooses its own format.
 */
namespace PirateKings.Assets.Scripts.Framework.Helpers.CashDisplay
{
	public interface ICashFormatter
	{
		string GetText(long number);
	}
}
