// Stand-in for the Unity engine's UnityEngine.EventSystems (not the engine): the event system, input module and event
// data as plain holders; there is no pointer input, so nothing is ever under the pointer.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        public int pixelDragThreshold { get; set; } = 10;
        public GameObject currentSelectedGameObject { get; private set; }
        public BaseInputModule currentInputModule
        {
            // If there is no BaseInputModule, this adds a StandaloneInputModule to the object.
            // Unity's getter only returns the module it already chose, which may be null.
            get { return GetComponent<BaseInputModule>() ?? gameObject.AddComponent<StandaloneInputModule>(); }
        }

        /// <summary>
        /// This only stores the object. Unity also sends deselect and select events to the old and
        /// new selections.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        public bool IsPointerOverGameObject() { return false; }

        public bool IsPointerOverGameObject(int pointerId) { return false; }

        protected virtual void OnEnable()
        {
            if (current == null)
            {
                current = this;
            }
        }

        protected virtual void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }

    public class BaseInput : UIBehaviour
    {
        public virtual Vector2 mousePosition { get { return Input.mousePosition; } }
    }

    public abstract class BaseInputModule : UIBehaviour
    {
        private BaseInput _input;

        public BaseInput input
        {
            get
            {
                if (_input == null)
                {
                    _input = GetComponent<BaseInput>() ?? gameObject.AddComponent<BaseInput>();
                }
                return _input;
            }
        }
    }

    public class StandaloneInputModule : BaseInputModule
    {
    }

    public class BaseEventData
    {
        private readonly EventSystem _eventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            _eventSystem = eventSystem;
        }

        public BaseInputModule currentInputModule { get { return _eventSystem != null ? _eventSystem.currentInputModule : null; } }
        public GameObject selectedObject
        {
            get { return _eventSystem != null ? _eventSystem.currentSelectedGameObject : null; }
            set { _eventSystem?.SetSelectedGameObject(value); }
        }
        public bool used { get; private set; }

        public void Use() { used = true; }
    }
}
