using UnityEngine;

namespace PirateKings.Assets.Scripts.GUI.IslandShop
{
    /// <summary>
    /// The main scene's island shop, where the player builds the island's items.
    /// </summary>
    public class IslandShop : MonoBehaviour
    {
    }
}
