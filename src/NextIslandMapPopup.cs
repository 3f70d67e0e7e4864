using TMPro;
using UnityEngine;

/// <summary>
/// The map popup that opens when an island is finished, naming the island the player moves on to.
/// </summary>
public class NextIslandMapPopup : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _islandLevelText;

    public void Show(PlayerIsland island)
    {
        _islandLevelText.text = island.Level.ToString();
        gameObject.SetActive(true);
    }
}
