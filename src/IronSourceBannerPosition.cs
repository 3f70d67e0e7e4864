/// <summary>
/// Top and bottom banner placements; the default enum value 0 names neither member.
/// </summary>
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2
}
