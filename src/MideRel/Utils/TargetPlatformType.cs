/*
 * Store platforms a build can target, with Other as the default value 0.
 */
namespace MideRel.Utils
{
    public enum TargetPlatformType
    {
        Other,
        Android,
        iOS
    }
}
