/*
 * Spawns copies of a prefab and moves each along an upward-bent curve from one point to another.
 * The public call starts one coroutine that spawns the copies with a gap between them, and each
 * copy gets its own flight coroutine, so the flights overlap. Every flight ends exactly on the
 * target.
 */
using System.Collections;
using UnityEngine;

namespace PirateKings.Assets.Scripts.UI.Animations
{
    /// <summary>
    /// Flies copies of a UI prefab along an arc on the engine's frames, each taking the flight
    /// time to reach the target.
    /// </summary>
    public class UiElementTrajectoryAnimator : MonoBehaviour
    {
        [SerializeField] private GameObject _prefab;
        [SerializeField] private float _flightTime = 0.5f;
        [SerializeField] private float _arcHeight = 100f;

        public void AnimateWithInstantiatePrefab(PrefabTrajectoryAnimationRequest request)
        {
            StartCoroutine(InstantiateAll(request));
        }

        private IEnumerator InstantiateAll(PrefabTrajectoryAnimationRequest request)
        {
            for (int i = 0; i < request.ParticlesAmount; i++)
            {
                // Without a prefab, an empty object named TrajectoryElement is made at the scene
                // root instead of under this transform.
                GameObject element = _prefab != null ? Instantiate(_prefab, transform) : new GameObject("TrajectoryElement");
                StartCoroutine(Fly(element, request));
                // The wait is skipped after the last copy, so the spawning coroutine ends as soon
                // as the last flight starts.
                if (i + 1 < request.ParticlesAmount)
                {
                    yield return new WaitForSeconds(request.DelayBetweenInstantiation);
                }
            }
        }

        private IEnumerator Fly(GameObject element, PrefabTrajectoryAnimationRequest request)
        {
            // Going from (0,0) to (200,0) with an arc height of 100 puts the control point at
            // (100,100). At t = 0.5 the nested lerps give (100,50), so the curve peaks at half the
            // arc height.
            Vector3 control = (request.FromPosition + request.ToPosition) * 0.5f + Vector3.up * _arcHeight;
            for (float elapsed = 0f; elapsed < _flightTime; elapsed += Time.deltaTime)
            {
                float t = elapsed / _flightTime;
                element.transform.position = Vector3.Lerp(Vector3.Lerp(request.FromPosition, control, t), Vector3.Lerp(control, request.ToPosition, t), t);
                yield return null;
            }

            // The loop stops before t reaches 1, so this line places the copy exactly on the
            // target. With a flight time of zero or less the loop never runs and the copy jumps
            // straight there.
            element.transform.position = request.ToPosition;
            if (request.DestroyWhenTargetReached)
            {
                Destroy(element);
            }
        }
    }
}
