using System;
using Newtonsoft.Json;

namespace MideRel.Facebook.DataTypes.Json
{
	[Serializable]
	public class FacebookFriendCollection
	{
		/// <summary>
		/// Friends maps the "data" array of the friend list response.
		/// </summary>
		[JsonProperty(PropertyName = "data")]
		public FacebookFriend[] Friends { get; set; }

		/// <summary>
		/// Does a user with the provided user id exist in the collection?
		/// </summary>
		public bool ContainsFriendWithId(string id)
		{
			FacebookFriend friend = GetFriendById(id);
            
			return friend != null;
		}

		/// <summary>
		/// Gets a Facebook user by the user id. Returns null if not found.
		/// </summary>
		public FacebookFriend GetFriendById(string id)
		{
			FacebookFriend returnFriend = null;

			// A null Friends array throws here, since foreach does not guard against null.
			foreach (FacebookFriend friend in Friends)
			{
				// The comparison is ordinal and case-sensitive, and a friend with a null ScopedId
				// throws. If ids repeat, the first match wins.
				if (friend.ScopedId.Equals(id))
				{
					returnFriend = friend;
					break;
				}
			}

			return returnFriend;
		}
	}
}
