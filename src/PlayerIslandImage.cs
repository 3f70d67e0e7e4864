/// <summary>
/// The player's island as the server last reported it.
/// </summary>
public class PlayerIslandImage
{
    public int Level;
    public int Stars;
}
