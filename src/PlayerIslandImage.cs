/// <summary>
/// The player's island as the server last reported it.
/// </summary>
public class PlayerIslandImage
{
    public int Level;
    public int Stars;

    #region Attack

    /// <summary>
    /// The island's items, one for each IslandItemType, in the enum's order.
    /// </summary>
    public IslandItem[] Items;

    /// <summary>
    /// Islands are ordered by level; two images of the same level are the same island.
    /// </summary>
    public int CompareTo(PlayerIslandImage other)
    {
        return other == null ? 1 : Level.CompareTo(other.Level);
    }

    #endregion
}
