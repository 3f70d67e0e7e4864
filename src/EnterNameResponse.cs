/// <summary>
/// The server's answer to a new pirate name: the player's state when it was taken, or why it was
/// refused (in use, a swear word, invalid).
/// </summary>
public class EnterNameResponse : BaseServerResponse
{
}
