/*
 * Extension helpers for Unity Transforms: each axis setter reads the local or world position,
 * replaces one component and writes it back through a shared writer; another method builds a
 * root-to-child name path.
 */
using UnityEngine;

public static class TransformExtensions
{
    public static void SetPositionX( this Transform transform, float value, bool local )
    {
        // Vector3 is a struct, so editing position.x changes only this copy, which must be written
        // back.
        Vector3 position = local ? transform.localPosition : transform.position;
        position.x       = value;

        SetPosition( transform, position, local );
    }

    public static void SetPositionY( this Transform transform, float value, bool local )
    {
        Vector3 position = local ? transform.localPosition : transform.position;
        position.y       = value;

        SetPosition( transform, position, local );
    }

    public static void SetPositionZ( this Transform transform, float value, bool local )
    {
        Vector3 position = local ? transform.localPosition : transform.position;
        position.z       = value;

        SetPosition( transform, position, local );
    }

    private static void SetPosition( Transform transform, Vector3 position, bool local )
    {
        // The flag must match the one used for reading, or a local value would be stored as a
        // world position.
        if( local )
            transform.localPosition = position;
        else
            transform.position = position;
    }

    public static string GetFullHierarchyName( this Transform transform )
    {
        string fullHierarchyName = transform.name;

        // Prepends each ancestor's name: C under B under A yields "A -> B -> C"; a root returns
        // only its own name.
        for( Transform parent = transform.parent; parent != null; parent = parent.parent )
        {
            fullHierarchyName = parent.name + " -> " + fullHierarchyName;
        }

        return fullHierarchyName;
    }
}
