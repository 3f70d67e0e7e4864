/*
 * Keeps running totals on the device in PlayerPrefs, one string per counter under an Achievement_
 * key. Every public method adds to one or more counters and saves at once.
 */
using UnityEngine;

/// <summary>
/// Counts, on the device, the player's deeds that achievements are earned by: attacks, hits,
/// cleared islands, cash won and islands visited.
/// </summary>
public static class AchievementManager
{
    private const string KEY_PREFIX = "Achievement_";

    public static void OnAttackRandom(bool isTargetOnSameIsland)
    {
        Add("RandomAttacks", 1);
        if (isTargetOnSameIsland)
        {
            Add("SameIslandAttacks", 1);
        }
    }

    public static void OnAttack(bool isHit, bool isPirateIslandClear, bool isModeratorIsland)
    {
        // Exactly one of Hits or BlockedAttacks grows per attack; the other two counters are added
        // on top.
        Add(isHit ? "Hits" : "BlockedAttacks", 1);
        if (isPirateIslandClear)
        {
            Add("ClearedIslands", 1);
        }

        if (isModeratorIsland)
        {
            Add("ModeratorIslandAttacks", 1);
        }
    }

    public static void OnCashGain(long amount)
    {
        // The amount is added as given, so a negative amount lowers the total.
        Add("CashGained", amount);
    }

    public static void OnVisitIsland()
    {
        Add("VisitedIslands", 1);
    }

    private static long GetCount(string achievement)
    {
        long count;
        // Counts are stored as strings. A missing key reads as "0", and an unparsable value as 0.
        return long.TryParse(PlayerPrefs.GetString(KEY_PREFIX + achievement, "0"), out count) ? count : 0;
    }

    private static void Add(string achievement, long amount)
    {
        // Reads, adds and writes back, so a stored "41" plus 1 becomes "42". The sum is not
        // range-checked, and every call saves PlayerPrefs.
        PlayerPrefs.SetString(KEY_PREFIX + achievement, (GetCount(achievement) + amount).ToString());
        PlayerPrefs.Save();
    }
}
