namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Types
{
    /// <summary>
    /// None is value 0, the default for an unset status.
    /// </summary>
    public enum MissionTargetProgressStatus
    {
        None,
        Ongoing,
        Completed
    }
}
