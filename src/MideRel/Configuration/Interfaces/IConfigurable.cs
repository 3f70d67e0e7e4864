namespace MideRel.Configuration.Interfaces
{
    /// <summary>
    /// A section of settings that the configuration manager gives out by its type.
    /// </summary>
    public interface IConfigurable
    {
    }
}
