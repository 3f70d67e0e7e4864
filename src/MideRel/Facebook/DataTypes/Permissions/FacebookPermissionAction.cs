namespace MideRel.Facebook.DataTypes.Permissions
{
    /// <summary>
    /// Whether a permission is asked for with a read or a publish login.
    /// </summary>
    public enum FacebookPermissionAction
    {
        Read,
        Publish
    }
}
