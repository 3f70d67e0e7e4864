/*
 * Marks a service that exposes a single start-up initialization call.
 */
namespace PirateKings.Assets.Scripts.Framework.Services
{
	public interface IInitializedOnStartService
	{
		void InitializeOnStart ();
	}
}
