/*
 * Empty marker attribute that can be applied once to a property.
 */
using System;

namespace MideRel.Configuration.Attributes
{
	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
	public class ConfigurationInjectAttribute : Attribute
	{
	}
}
