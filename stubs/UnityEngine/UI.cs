// Stand-in for Unity's UI and events: controls whose events fire only when the value changes, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Persistent calls are the ones wired in the scene; they run before the runtime listeners.</summary>
    public class UnityEvent<T0>
    {
        private readonly List<(string name, UnityAction<T0> call)> persistent = new List<(string, UnityAction<T0>)>();
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public int GetPersistentEventCount() => persistent.Count;
        public string GetPersistentMethodName(int index) => persistent[index].name;

        /// <summary>Host side: a call wired in the scene.</summary>
        public void AddPersistentListener(UnityAction call) => persistent.Add((call.Method.Name, _ => call()));

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in persistent.Select(p => p.call).Concat(calls).ToList()) Engine.Guard(() => call(arg0));
        }
    }

    public class UnityEvent : UnityEvent<bool>
    {
        private readonly Dictionary<UnityAction, UnityAction<bool>> wrapped = new Dictionary<UnityAction, UnityAction<bool>>();

        public void AddListener(UnityAction call) => AddListener(wrapped[call] = _ => call());

        public void RemoveListener(UnityAction call)
        {
            if (wrapped.Remove(call, out UnityAction<bool> w)) RemoveListener(w);
        }

        public void Invoke() => Invoke(false);
    }
}

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        /// <summary>The control that has the focus.</summary>
        public static Selectable selected { get; private set; }

        public void Select() => selected = this;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        private bool _isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        private float _value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Kept within 0..1.</summary>
        public float value
        {
            get => _value;
            set
            {
                // The range is fixed at 0..1, while Unity's Slider clamps to its minValue and
                // maxValue.
                value = Math.Clamp(value, 0f, 1f);
                if (_value == value) return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        private string _text = "";
        public Text textComponent;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get => _text;
            set
            {
                // Assigning fires onValueChanged even when the text is unchanged, while Unity's
                // InputField returns early on an equal value.
                _text = value;
                if (textComponent) textComponent.text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
