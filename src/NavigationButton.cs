using UnityEngine;

/// <summary>
/// A button of the navigation bar (the map button among them).
/// </summary>
public class NavigationButton : MonoBehaviour
{
}
