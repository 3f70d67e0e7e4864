/*
 * Turns GUI raycast groups on or off, one group at a time or all at once.
 */
namespace PirateKings.Assets.Scripts.Framework.Services
{
	public interface IGuiRaycastService
	{
		void EnableGuiRaycastGroup(GuiRaycastGroup group);
		void DisableGuiRaycastGroup(GuiRaycastGroup group);
		void EnableAllGuiRaycastGroups();
		void DisableAllGuiRaycastGroups();
	}
}
