using System.Reflection;
using System.Text;

namespace MideRel.DownloadableContent.Data
{
    /// <summary>
    /// Base of the typed packages a downloaded bundle fills: each property marked with a
    /// BundleMember holds the bundle asset of that name.
    /// </summary>
    public abstract class AbstractBundlePackage
    {
        public override string ToString()
        {
            var str = new StringBuilder();
            str.AppendLine("\n[" + GetType().Name + "]");
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                var member = property.GetCustomAttribute<BundleMemberAttribute>();
                if (member != null)
                {
                    str.AppendLine(member.Name + ": " + (property.GetValue(this) != null ? "loaded" : "missing"));
                }
            }
            return str.ToString();
        }
    }
}
