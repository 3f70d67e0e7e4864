using Facebook.Unity;

namespace MideRel.Facebook.DataTypes.Requests
{
    /// <summary>
    /// Extends the invite request with an Open Graph action type and an object id. The base
    /// constructor assigns the message, targets, title and data before this body runs.
    /// </summary>
    public class FacebookOGActionInviteRequest : FacebookAppInviteRequest
    {
        /// <summary>
        /// The global:: prefix is needed because inside MideRel.Facebook the bare name Facebook
        /// would resolve to MideRel.Facebook and not the SDK's root namespace.
        /// </summary>
        public FacebookOGActionInviteRequest(global::Facebook.Unity.OGActionType ogActionType, string objectId, string message, string[] targetIds, string title, string data) : base(message, targetIds, title, data)
        {
            OGActionType = ogActionType;
            ObjectId = objectId;
        }
        public global::Facebook.Unity.OGActionType OGActionType { get; set; }
        public string ObjectId { get; set; }
    }
}
