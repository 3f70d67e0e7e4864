using UnityEngine;

namespace PirateKingsConfigurationEditor
{
    /// <summary>
    /// The client's input manager settings asset, shared by the gameplay context.
    /// </summary>
    public class PirateKingsClientInputManagerConfiguration : ScriptableObject
    {
    }
}
