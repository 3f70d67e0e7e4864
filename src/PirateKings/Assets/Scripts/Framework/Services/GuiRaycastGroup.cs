namespace PirateKings.Assets.Scripts.Framework.Services
{
    /// <summary>
    /// The groups of GUI canvases whose raycasters GuiRaycastService turns on and off; the groups
    /// themselves are set on the scene's canvases.
    /// </summary>
    public enum GuiRaycastGroup
    {
    }
}
