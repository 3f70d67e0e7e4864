/*
 * Halves or doubles the global time scale within serialized bounds, and removes its own GameObject
 * outside development configurations.
 */
using UnityEngine;

public class TimeCheatColliders : MonoBehaviour
{
    [SerializeField]
    private float _maxTimeScale = 32f;
    [SerializeField]
    private float _minTimeScale = 1f;

    private void ScaleTimeDown()
    {
        // With the defaults, halving from 1 stays at 1, and doubling from 32 stays at 32.
        Time.timeScale = Mathf.Clamp(Time.timeScale * 0.5f, this._minTimeScale, this._maxTimeScale);
    }

    private void ScaleTimeUp()
    {
        Time.timeScale = Mathf.Clamp(Time.timeScale * 2f, this._minTimeScale, this._maxTimeScale);
    }

    private void Start()
    {
        if (!MideRel.JellyServiceLocator.GameConfig.IsDevelopment)
        {
            Destroy(base.gameObject);
        }
    }
}
