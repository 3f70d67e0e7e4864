/*
 * Describes a permission to request: a name, a priority and an action looked up in
 * FacebookPermissions.PermissionToAction. All three are fixed after construction. The matching
 * String properties render each enum value through Enum.GetName on every read.
 */
namespace MideRel.Facebook.DataTypes.Permissions
{
    public class FacebookRequestedPermission
    {
        public FacebookRequestedPermission(FacebookPermissionName name, FacebookPermissionPriority priorityType)
        {
            Name = name;
            Priority = priorityType;
            // The lookup reads the Name property, so Name must be assigned before this line runs.
            Action = FacebookPermissions.PermissionToAction[Name];
        }

        public FacebookPermissionName Name { get; private set; }

        public string NameString
        {
            // Enum.GetName returns null for a value that is not a defined member, such as an
            // integer cast to the enum.
            get { return System.Enum.GetName(typeof(FacebookPermissionName), Name); }
        }

        public FacebookPermissionPriority Priority { get; private set; }

        public string PriorityString
        {
            get { return System.Enum.GetName(typeof(FacebookPermissionPriority), Priority); }
        }

        public FacebookPermissionAction Action { get; private set; }

        public string ActionString
        {
            get { return System.Enum.GetName(typeof(FacebookPermissionAction), Action); }
        }
    }
}
