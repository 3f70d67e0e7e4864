using System;
using System.Collections.Generic;
using MideRel.Configuration.Data.Interfaces;
using MideRel.Configuration.Interfaces;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace MideRel.Configuration.Data
{
    /// <summary>
    /// The settings asset: for each deployment, the values of each configurable under its type
    /// name. The current deployment's configurable is built on first request and kept.
    /// </summary>
    public class ConfigurationSettingsData : ScriptableObject, IConfigurationSettingsData
    {
        public const string RESOURCE_PATH = "ConfigurationSettingsData";

        [SerializeField]
        private string _currentDeployment;

        [SerializeField]
        private Dictionary<string, Dictionary<string, JObject>> _deployments = new Dictionary<string, Dictionary<string, JObject>>();

        private readonly Dictionary<Type, object> _configurables = new Dictionary<Type, object>();

        public string CurrentDeployment
        {
            get { return _currentDeployment; }
        }

        public T GetConfigurable<T>() where T : class, IConfigurable
        {
            return (T)GetConfigurable(typeof(T));
        }

        /// <summary>
        /// Null when the current deployment has no values for the type.
        /// </summary>
        public object GetConfigurable(Type configurableType)
        {
            object configurable;
            if (!_configurables.TryGetValue(configurableType, out configurable))
            {
                Dictionary<string, JObject> deployment;
                JObject values;
                if (_deployments.TryGetValue(_currentDeployment, out deployment) && deployment.TryGetValue(configurableType.Name, out values))
                {
                    configurable = values.ToObject(configurableType);
                }
                _configurables[configurableType] = configurable;
            }
            return configurable;
        }
    }
}
