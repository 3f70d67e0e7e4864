/*
 * Maps each known Facebook permission to the kind of grant it needs; all three listed are read
 * permissions. Reading the table by indexer throws KeyNotFoundException for a permission that is
 * not in it.
 */
using System.Collections.Generic;

namespace MideRel.Facebook.DataTypes.Permissions
{
    public static class FacebookPermissions
    {
        public static readonly Dictionary<FacebookPermissionName, FacebookPermissionAction> PermissionToAction = new Dictionary<FacebookPermissionName, FacebookPermissionAction>
        {
            { FacebookPermissionName.public_profile, FacebookPermissionAction.Read },
            { FacebookPermissionName.email, FacebookPermissionAction.Read },
            { FacebookPermissionName.user_friends, FacebookPermissionAction.Read }
        };
    }
}
