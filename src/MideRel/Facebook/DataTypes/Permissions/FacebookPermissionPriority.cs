/*
 * Whether a Facebook permission is required or optional.
 */
namespace MideRel.Facebook.DataTypes.Permissions
{
    public enum FacebookPermissionPriority
    {
        Required,
        Optional
    }
}
