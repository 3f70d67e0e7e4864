using PirateKings.Framework.DataTypes.Missions;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// A mission prize as the server sends it.
    /// </summary>
    public class MissionValuableServerData
    {
        public MissionValuableType Type;
        public long Amount;
    }
}
