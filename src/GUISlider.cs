using UnityEngine;

/// <summary>
/// A GUI panel that slides in and out of the screen's edge (the top-right menu).
/// </summary>
public class GUISlider : MonoBehaviour
{
}
