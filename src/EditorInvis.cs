/*
 * An empty component; the edit-mode attribute has nothing to run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public class EditorInvis : MonoBehaviour
{
}
