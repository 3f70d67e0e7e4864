/*
 * Holds three classes. GetFriendRequests only passes credentials to BasePlayerRequest.
 * ApproveFriendResponse and DeclineFriendResponse add no members to BaseServerResponse.
 */
using Assets.Scripts.Web_Service.ServerObjects.Requests;

public class GetFriendRequests : BasePlayerRequest
{
    public GetFriendRequests(string secretKey, string sessionToken, string businessToken) 
        : base(secretKey, sessionToken, businessToken)
    {}
}

public class ApproveFriendResponse : BaseServerResponse
{
    public ApproveFriendResponse()
    { }
}

public class DeclineFriendResponse : BaseServerResponse
{
    public DeclineFriendResponse()
    { }
}
