/// <summary>
/// The items that make up an island; each is built, upgraded and attacked on its own.
/// </summary>
public enum IslandItemType
{
    Ships,
    Animals
}
