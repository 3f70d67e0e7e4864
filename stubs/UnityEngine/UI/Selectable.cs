// Stand-in for the Unity engine's UI controls (not the engine): Selectable, Button, Toggle, ToggleGroup and InputField as
// plain holders (a control without a target graphic gets an Image, as the editor makes one); a click is
// onClick.Invoke(), and a value set by code runs onValueChanged as the engine does.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private Graphic _targetGraphic;

        public bool interactable { get; set; } = true;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }

        public Graphic targetGraphic
        {
            get
            {
                if (_targetGraphic == null && gameObject != null)
                {
                    _targetGraphic = GetComponent<Graphic>() ?? gameObject.AddComponent<Image>();
                }
                return _targetGraphic;
            }
            set { _targetGraphic = value; }
        }

        public virtual bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Unity also ignores any click that is not the left button and asks IsInteractable(),
            // but this ignores eventData and checks only interactable.
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        private bool _isOn;
        private ToggleGroup _group;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        public bool isOn
        {
            get { return _isOn; }
            set { Set(value, true); }
        }

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                _group?.UnregisterToggle(this);
                _group = value;
                _group?.RegisterToggle(this);
                if (_isOn)
                {
                    _group?.NotifyToggleOn(this);
                }
            }
        }

        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        private void Set(bool value, bool notify)
        {
            if (_isOn == value)
            {
                return;
            }
            // In Unity, turning off the last toggle of a group that forbids switch-off sets it
            // back on and still fires onValueChanged(true). Here the call returns with no change
            // and no event. The group checks here also skip Unity's test that the group and toggle
            // are active.
            if (!value && _group != null && !_group.allowSwitchOff && !_group.IsOtherToggleOn(this))
            {
                return;
            }
            _isOn = value;
            if (value)
            {
                _group?.NotifyToggleOn(this);
            }
            if (notify)
            {
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        private readonly List<Toggle> _toggles = new List<Toggle>();

        public bool allowSwitchOff { get; set; }

        public void SetAllTogglesOff()
        {
            bool oldAllowSwitchOff = allowSwitchOff;
            allowSwitchOff = true;
            foreach (Toggle toggle in _toggles.ToArray())
            {
                toggle.isOn = false;
            }
            allowSwitchOff = oldAllowSwitchOff;
        }

        internal void RegisterToggle(Toggle toggle)
        {
            if (!_toggles.Contains(toggle))
            {
                _toggles.Add(toggle);
            }
        }

        internal void UnregisterToggle(Toggle toggle) { _toggles.Remove(toggle); }

        internal bool IsOtherToggleOn(Toggle toggle) { return _toggles.Exists(t => t != toggle && t.isOn); }

        internal void NotifyToggleOn(Toggle toggle)
        {
            bool oldAllowSwitchOff = allowSwitchOff;
            allowSwitchOff = true;
            // Others are turned off through isOn, so they always fire onValueChanged, even after
            // SetIsOnWithoutNotify. Unity turns them off without notifying in that case.
            foreach (Toggle other in _toggles.ToArray())
            {
                if (other != toggle)
                {
                    other.isOn = false;
                }
            }
            allowSwitchOff = oldAllowSwitchOff;
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }

        public class SubmitEvent : UnityEvent<string> { }

        private string _text = string.Empty;

        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; } = new SubmitEvent();
        public int characterLimit { get; set; }

        public string text
        {
            get { return _text; }
            set
            {
                string newText = value ?? string.Empty;
                if (characterLimit > 0 && newText.Length > characterLimit)
                {
                    newText = newText.Substring(0, characterLimit);
                }
                if (newText == _text)
                {
                    return;
                }
                _text = newText;
                onValueChanged.Invoke(_text);
            }
        }
    }
}
