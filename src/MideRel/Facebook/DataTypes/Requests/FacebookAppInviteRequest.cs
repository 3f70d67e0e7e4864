/*
 * Mutable holder for an app invite: message, target ids, title and extra data, all set by the
 * constructor and writable afterwards. The targetIds array is stored by reference.
 */
namespace MideRel.Facebook.DataTypes.Requests
{
    public class FacebookAppInviteRequest
    {
        public FacebookAppInviteRequest(string message, string[] targetIds, string title, string data)
        {
            Message = message;
            TargetIds = targetIds;
            Title = title;
            Data = data;
        }
        public string Data { get; set; }
        public string Message { get; set; }
        public string[] TargetIds { get; set; }
        public string Title { get; set; }
    }
}
