using System;
using MideRel.Configuration.Interfaces;

namespace MideRel.Configuration.Data.Interfaces
{
    /// <summary>
    /// The source the configuration manager reads each configurable from.
    /// </summary>
    public interface IConfigurationSettingsData
    {
        T GetConfigurable<T>() where T : class, IConfigurable;

        object GetConfigurable(Type configurableType);
    }
}
