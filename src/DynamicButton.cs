using UnityEngine;

/// <summary>
/// A legacy button drawn in parts; its middle sprite's scale keeps the width the button was set to.
/// </summary>
public class DynamicButton : MonoBehaviour
{
    public tk2dBaseSprite Middle;
}
