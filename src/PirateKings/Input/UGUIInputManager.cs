using UnityEngine.EventSystems;

namespace PirateKings.Input
{
    /// <summary>
    /// Applies the legacy input manager's mode to the UI: the event system takes input only while the
    /// mode is All or UGuiOnly.
    /// </summary>
    public class UGUIInputManager
    {
        private EventSystem _eventSystem;

        public UGUIInputManager()
        {
            LegacyInputManager.InputModeChanged += Apply;
        }

        private void Apply(InputMode mode)
        {
            _eventSystem = EventSystem.current ?? _eventSystem;
            if (_eventSystem != null)
            {
                _eventSystem.enabled = mode == InputMode.All || mode == InputMode.UGuiOnly;
            }
        }
    }
}
