// Stand-in for Unity's UnityEngine.UI selectables: Selectable, Button, Toggle, ToggleGroup, Slider, Dropdown, InputField (engine not available here).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>
        /// Any pointer button fires onClick here, as the event data goes unread; Unity's Button
        /// reacts only to the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable)
                onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        ToggleGroup _group;
        bool _isOn;

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                if (_group != null)
                    _group.toggles.Remove(this);
                _group = value;
                if (_group != null)
                {
                    _group.toggles.Add(this);
                    if (_isOn)
                        _group.NotifyToggleOn(this);
                }
            }
        }

        public bool isOn
        {
            get { return _isOn; }
            // Turning a toggle off always sticks here, with no event; Unity keeps a group's last
            // toggle on when the group disallows switching off, and raises onValueChanged.
            set
            {
                _isOn = value;
                if (_isOn && _group != null)
                    _group.NotifyToggleOn(this);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in toggles)
                if (other != toggle)
                    other.isOn = false;
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            List<Toggle> on = new List<Toggle>();
            foreach (Toggle toggle in toggles)
                if (toggle.isOn)
                    on.Add(toggle);
            return on;
        }

        public void SetAllTogglesOff()
        {
            foreach (Toggle toggle in toggles)
                toggle.isOn = false;
        }
    }

    public class Slider : Selectable
    {
        [System.Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float _minValue;
        float _maxValue = 1f;
        bool _wholeNumbers;
        float _value;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue
        {
            get { return _minValue; }
            set { _minValue = value; Set(_value); }
        }

        public float maxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; Set(_value); }
        }

        public bool wholeNumbers
        {
            get { return _wholeNumbers; }
            set { _wholeNumbers = value; Set(_value); }
        }

        public float value
        {
            get { return _value; }
            set { Set(value); }
        }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, _minValue, _maxValue);
            if (_wholeNumbers)
                v = Mathf.Round(v);
            if (v == _value)
                return;
            _value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Dropdown : Selectable
    {
        readonly List<string> options = new List<string>();
        int _value;

        public int value
        {
            get { return _value; }
            // No change event fires here; Unity's Dropdown raises onValueChanged when a set
            // changes the value.
            set
            {
                if (options.Count > 0)
                    _value = Mathf.Clamp(value, 0, options.Count - 1);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            _value = 0;
        }

        public void AddOptions(List<string> options)
        {
            this.options.AddRange(options);
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
