namespace PirateKings.Framework.ScriptableObjectTypes
{
    /// <summary>
    /// A piñata set in the editor for trying the piñata game without the server.
    /// </summary>
    public class PinataMockData : BaseMockDataScriptableObject<PinataMockData>
    {
        public int TotalNumberOfTaps;
        public long RewardPerTap;
        public long SpinsFinalReward;
        public long CashFinalReward;
    }
}
