// Stand-in for Unity's UI plug-in (UnityEngine.UI), its events (UnityEngine.Events) and pointer
// interfaces (UnityEngine.EventSystems). Components keep their values; a Button's onClick calls
// its listeners; there is no drawing and no pointer device.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction a in _listeners.ToArray())
                a();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public enum InputButton
        {
            Left = 0
        }

        public InputButton button;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : MonoBehaviour
    {
        /// <summary>
        /// Only active-and-enabled counts here; Unity's Selectable also needs its interactable flag
        /// and any enclosing CanvasGroup to allow interaction.
        /// </summary>
        public bool IsInteractable()
        {
            return isActiveAndEnabled;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsInteractable())
                return;
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        /// <summary>
        /// Does nothing in this stub, where Unity's Toggle flips isOn on a left click.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }
    }

    public class Slider : Selectable
    {
    }

    public class InputField : Selectable
    {
        public Text textComponent;
        private string _text = "";

        public string text
        {
            get { return _text; }
            set
            {
                string v = value ?? "";
                if (v == _text)
                    return;
                _text = v;
                if (textComponent != null)
                    textComponent.text = v;
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        private List<OptionData> _options = new List<OptionData>();
        private int _value;

        public List<OptionData> options
        {
            get { return _options; }
        }

        public int value
        {
            get { return _value; }
            set { _value = _options.Count == 0 ? 0 : Mathf.Clamp(value, 0, _options.Count - 1); }
        }

        public void AddOptions(List<OptionData> newOptions)
        {
            _options.AddRange(newOptions);
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public bool vertical = true;
    }
}
