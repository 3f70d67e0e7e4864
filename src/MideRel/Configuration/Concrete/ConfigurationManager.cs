/*
 * Serves configuration objects by passing each lookup to the settings source supplied at
 * construction. The generic overload limits the type at compile time, and the Type overload checks
 * it at runtime.
 */
using System;
using MideRel.Configuration.Data.Interfaces;
using MideRel.Configuration.Interfaces;
using MideRel.Utils;

namespace MideRel.Configuration.Concrete
{
	public class ConfigurationManager : IConfigurationManager
	{
		public ConfigurationManager(IConfigurationSettingsData configurationSource)
		{
			ArgumentValidator.AssertNotNull<IConfigurationSettingsData>(configurationSource, "configurationSource");
			this.ConfigurationSource = configurationSource;
		}

		public IConfigurationSettingsData ConfigurationSource { get; private set; }

		public T GetConfiguration<T>() where T : class, IConfigurable
		{
			return this.ConfigurationSource.GetConfigurable<T>();
		}

		public object GetConfiguration(Type configurationType)
		{
			object result = null;
			// A null type, or one that does not derive from IConfigurable, skips the source and
			// returns null rather than throwing.
			if (configurationType != null && JBReflectionUtils.IsDerivingFrom(configurationType, typeof(IConfigurable)))
			{
				result = this.ConfigurationSource.GetConfigurable(configurationType);
			}
			return result;
		}
	}
}
