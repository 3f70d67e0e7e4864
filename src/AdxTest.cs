using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it to an object adds no runtime effect.
/// </summary>
public class AdxTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }
}
