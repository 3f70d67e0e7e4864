/*
 * Builds a readable ancestor path for a GameObject by recursing up its transform parents.
 */
using UnityEngine;

namespace JaldeLia.TestingAutomation
{
    public static class GameObjectExtensions
    {
        public static string GetHierarchyString(this GameObject gameObject)
        {
            string hierarchyString = gameObject.name;

            try
            {
                if(gameObject.transform.parent != null)
                {
                    // The recursion reaches the root first, so C under B under root A gives "A ->
                    // B -> C".
                    hierarchyString = gameObject.transform.parent.gameObject.GetHierarchyString() + " -> " + hierarchyString;
                }
            }
            catch
            {
                // An exception at any level replaces that level's path with an error prefix but
                // keeps the object's name.
                hierarchyString = "Error finding parent of: " + hierarchyString;
            }

            return hierarchyString;
        }
    }
}
