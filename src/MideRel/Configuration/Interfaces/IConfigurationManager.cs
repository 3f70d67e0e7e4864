/*
 * Looks up a configuration object by its type, either generically or by Type.
 */
using System;

namespace MideRel.Configuration.Interfaces
{
    public interface IConfigurationManager
    {
        T GetConfiguration<T>() where T : class, IConfigurable;

        object GetConfiguration(Type configurationType);
    }
}
