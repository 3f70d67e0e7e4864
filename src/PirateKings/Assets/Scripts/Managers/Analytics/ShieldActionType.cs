/*
 * Shield action outcomes recorded for analytics: timeout, shield sent or redirect.
 */
namespace PirateKings.Assets.Scripts.Managers.Analytics
{
	public enum ShieldActionType
	{
		Timeout,
		ShieldSent,
		Redirect
	}
}
