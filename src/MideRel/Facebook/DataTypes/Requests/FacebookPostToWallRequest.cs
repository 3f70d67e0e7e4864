/*
 * Mutable holder for a wall post. It stores a target friend, a link with its name, caption and
 * description, an image, and optional media, action and reference strings. It can be built empty
 * and filled through the setters, or built through the constructor. LinkUri and ImageUri parse the
 * stored strings again on every read.
 */
using System;

namespace MideRel.Facebook.DataTypes.Requests
{
    public class FacebookPostToWallRequest
    {
        /// <summary>
        /// Leaves every property null, so LinkUri and ImageUri return null until the strings are
        /// set.
        /// </summary>
        public FacebookPostToWallRequest()
        {
        }

        public FacebookPostToWallRequest(string friendId, string link, string linkName, string linkCaption
            , string linkDescription, string imageUrl, string mediaSource = "", string actionName = ""
            , string actionUrl = "", string reference = "")
        {
            FriendId = friendId;
            Link = link;
            LinkName = linkName;
            LinkCaption = linkCaption;
            LinkDescription = linkDescription;
            ImageUrl = imageUrl;
            MediaSource = mediaSource;
            ActionName = actionName;
            ActionUrl = actionUrl;
            Reference = reference;
        }

        public string FriendId { get; set; }

        public string Link { get; set; }

        public Uri LinkUri
        {
            get
            {
                // A null or empty Link yields null. A relative or malformed Link makes the Uri
                // constructor throw UriFormatException on read.
                return string.IsNullOrEmpty(Link) ? null : new Uri(Link);
            }
        }

        public string LinkName { get; set; }

        public string LinkCaption { get; set; }

        public string LinkDescription { get; set; }

        public string ImageUrl { get; set; }

        public Uri ImageUri
        {
            get
            {
                // Same rule as LinkUri: empty gives null and an unparsable value throws on each
                // read.
                return string.IsNullOrEmpty(ImageUrl) ? null : new Uri(ImageUrl);
            }
        }

        public string MediaSource { get; set; }

        public string ActionName { get; set; }

        public string ActionUrl { get; set; }

        public string Reference { get; set; }
    }
}
