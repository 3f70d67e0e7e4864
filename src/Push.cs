/*
 * An empty component with no fields or methods, so it does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Push : MonoBehaviour
{
}
