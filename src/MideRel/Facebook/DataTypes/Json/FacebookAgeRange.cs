/*
 * Newtonsoft.Json model for an age range, keeping both the "min" and "max" bounds as strings.
 */
using Newtonsoft.Json;

namespace MideRel.Facebook.DataTypes.Json
{
    public class FacebookAgeRange
    {
        [JsonProperty(PropertyName = "max")]
        public string Max { get; set; }
        [JsonProperty(PropertyName = "min")]
        public string Min { get; set; }
    }
}
