namespace Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The player the code names; the reply carries an error code when none has it.
    /// </summary>
    public class GetPlayerByCodeResponse : BaseServerResponse
    {
        public SimplePlayer Player;
    }
}
