/// <summary>
/// Where a rewarded video is offered; each placement has its own daily cap.
/// </summary>
public enum RewardedVideoPlacementType
{
    Main_Screen,
    Spin_Bottle,
    Out_Of_Spins,
    Daily_Bonus,
    Steal
}
