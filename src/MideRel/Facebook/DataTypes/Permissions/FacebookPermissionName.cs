namespace MideRel.Facebook.DataTypes.Permissions
{
    /// <summary>
    /// Named as the SDK names the permissions, so a member's name is the string it sends.
    /// </summary>
    public enum FacebookPermissionName
    {
        public_profile,
        email,
        user_friends
    }
}
