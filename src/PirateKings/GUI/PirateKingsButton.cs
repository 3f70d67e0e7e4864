using UnityEngine;

namespace PirateKings.GUI
{
    /// <summary>
    /// The main screen's Pirate Kings button.
    /// </summary>
    public class PirateKingsButton : MonoBehaviour, IPirateKingsButton
    {
    }
}
