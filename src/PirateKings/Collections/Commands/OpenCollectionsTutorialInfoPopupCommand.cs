/*
 * Execute is empty, so running this command changes nothing.
 */
namespace PirateKings.Collections.Commands
{
	public class OpenCollectionsTutorialInfoPopupCommand : strange.extensions.command.impl.Command
	{
		public override void Execute()
		{
		}
	}
}
