/*
 * Reads a field or property, by member name, from a component found on a GameObject by its type
 * name. It uses reflection over public, non-public, instance and static members.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace JaldeLia.TestingAutomation
{
    public class ComponentPropertyGetter
    {
		/// <summary>
		/// Static members also match, and GetValue ignores the component instance when reading
		/// them.
		/// </summary>
		public static readonly BindingFlags DEFAULT_BIND_FLAGS =
			BindingFlags.Public |
			BindingFlags.NonPublic |
			BindingFlags.Instance |
			BindingFlags.Static;

		public object GetComponentMemberValue(GameObject gameObject, string componentTypeString, string memberName)
		{
			Component component = gameObject.GetComponent(componentTypeString);
			// An unknown type name or a missing component returns null, just as a missing member
			// or a null value does.
			if(component == null)
			{
				return null;
			}

			Type getterType = component.GetType();

			FieldInfo propInfoFieldInfo = getterType.GetField(memberName, DEFAULT_BIND_FLAGS);
			PropertyInfo propInfoPropInfo = getterType.GetProperty(memberName, DEFAULT_BIND_FLAGS);

			// When both a field and a property have the name, the field's value is returned.
			if(propInfoFieldInfo != null)
            {
				return propInfoFieldInfo.GetValue(component);
            }
			else if(propInfoPropInfo != null)
			{
				return propInfoPropInfo.GetValue(component, null);
			}

			return null;
		}
    }
}
