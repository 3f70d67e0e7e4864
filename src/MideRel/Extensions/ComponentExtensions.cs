/*
 * Looks for a component of type T on this component's own GameObject first, then on each parent in
 * turn up to the root. Returns the first match, or null if none is found.
 */
using UnityEngine;

namespace MideRel.Extensions
{
    public static class ComponentExtensions
    {
        public static T GetComponentInParents<T>(this Component _this) where T : Component
        {
            Transform t = _this.transform;
            T comp = null;
            while (t != null)
            {
                comp = t.GetComponent<T>();
                if(comp != null)
                {
                    return comp;
                }

                t = t.parent;
            }

            // Reached only when no match was found, so comp is null here.
            return comp;
        }
    }
}
