/*
 * Adds the main scene's loose components, each on its own child of the given object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace Example
{
    public static partial class GameScenes
    {
        /// <summary>
        /// The main scene's loose components: the UI's event system with its drag threshold, the
        /// development builds' time cheat, the fast-spin indicator and a turning decoration.
        /// </summary>
        static partial void AddRootComponents(GameObject main)
        {
            var events = new GameObject("EventSystem");
            events.transform.SetParent(main.transform);
            events.AddComponent<EventSystem>();
            events.AddComponent<StandaloneInputModule>();
            events.AddComponent<DragSensitivity>();

            var cheat = new GameObject("TimeCheatColliders");
            cheat.transform.SetParent(main.transform);
            cheat.AddComponent<TimeCheatColliders>();

            var fastSpin = new GameObject("FastSpinIndicatorEffect");
            fastSpin.transform.SetParent(main.transform);
            // The effect object stays inactive while its renderer is created and assigned to
            // _renderer. The effect's Awake and OnEnable therefore run only after that field is
            // set, when the object is activated.
            fastSpin.SetActive(false);
            MeshRenderer renderer = fastSpin.AddComponent<MeshRenderer>();
            // The material uses Unity's built-in Sprites/Default shader.
            renderer.material = new Material(Shader.Find("Sprites/Default"));
            Scenes.SetField(fastSpin.AddComponent<FastSpinIndicatorEffect>(), "_renderer", renderer);
            fastSpin.SetActive(true);

            var rotating = new GameObject("AutoRotate");
            rotating.transform.SetParent(main.transform);
            rotating.AddComponent<AutoRotate>();
        }
    }
}
