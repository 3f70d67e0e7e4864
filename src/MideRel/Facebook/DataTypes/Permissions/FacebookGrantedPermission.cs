/*
 * Pairs a granted permission name with its action. The action is looked up once at construction in
 * FacebookPermissions.PermissionToAction, and both values stay fixed afterwards because the
 * setters are private.
 */
namespace MideRel.Facebook.DataTypes.Permissions
{
    public class FacebookGrantedPermission
    {
        public FacebookGrantedPermission(FacebookPermissionName permissionName)
        {
            Name = permissionName;
            Action = FacebookPermissions.PermissionToAction[permissionName];
        }
            
        public FacebookPermissionName Name { get; private set; }
        public FacebookPermissionAction Action { get; private set; }
    }
}
