using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;

namespace Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// One item of a bomb strike target; a type the client does not know arrives as its number.
    /// </summary>
    public class MissionBsTargetItemServerData
    {
        public string Id;
        public BsTargetItemType Type;
        public int LocationId;
        public int MaxHp;
        public int CurrentHp;
    }
}
