/// <summary>
/// An island as the server sends it: the level it stands for.
/// </summary>
public class PlayerIsland
{
    public int Level;
}
