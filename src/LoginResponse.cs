/// <summary>
/// The server's answer to the login request, as far as the present code reads it.
/// </summary>
public class LoginResponse
{
    public string Key;
    public string PublicID;
    public bool IsConnectedToFacebook;
    public SimplePlayer PlayerMetaData;
    public ClientABVariables Variables;
}
