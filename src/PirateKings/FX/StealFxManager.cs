using UnityEngine;

namespace PirateKings.FX
{
    /// <summary>
    /// The main scene's steal effects, shared by the gameplay context.
    /// </summary>
    public class StealFxManager : MonoBehaviour
    {
    }
}
