/*
 * Builds a root-to-object path of GameObject names, such as "Root -> Child -> Leaf", by recursing
 * up the transform parents.
 */
using UnityEngine;

public static class GameObjectExtensions
{
    public static string GetHierarchyString(this GameObject gameObject)
    {
        var name = gameObject.name;
        try
        {
            if (gameObject.transform.parent != null)
            {
                name = gameObject.transform.parent.gameObject.GetHierarchyString() + " -> " + name;
            }
        }
        catch
        {
            // If reading the parent fails, only this level's name is kept, with an error prefix.
            name = "Error finding parent of: " + name;
        }

        return name;
    }
}
