/*
 * Empty marker attribute that can be applied once to a field.
 */
using System;

namespace MideRel.Configuration.Attributes
{
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class ConfigurationIgnoreAttribute : Attribute
	{
	}
}
