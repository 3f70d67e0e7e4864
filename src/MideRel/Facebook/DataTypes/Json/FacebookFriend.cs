using System;
using Newtonsoft.Json;

namespace MideRel.Facebook.DataTypes.Json
{
    /// <summary>
    /// One entry of the friend list response; the id is scoped to the application.
    /// </summary>
    [Serializable]
    public class FacebookFriend
    {
        [JsonProperty(PropertyName = "id")]
        public string ScopedId { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
