using MideRel.Configuration.Interfaces;

namespace MideRel.FacebookAdvanced.Configuration
{
    /// <summary>
    /// The Facebook section of a deployment's settings.
    /// </summary>
    public class FacebookConfiguration : IConfigurable
    {
    }
}
