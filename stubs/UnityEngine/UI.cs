// Engine stand-in (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): UI graphics keep their colour,
// sprite and text; a button's onClick runs its listeners when the host clicks it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        internal void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        internal PointerEventData() { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        internal Color m_Color = Color.white;

        public Color color
        {
            internal get { return m_Color; }
            set { m_Color = value; }
        }

        internal override void Attached()
        {
            gameObject.transform.BecomeRect();
        }
    }

    public class Image : Graphic
    {
        Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    public class Text : Graphic
    {
        string m_Text = "";
        Font m_Font;
        int m_FontSize = 14;
        FontStyle m_FontStyle;
        float m_LineSpacing = 1f;
        internal int resizeMin = 10;
        internal int resizeMax = 40;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public FontStyle fontStyle
        {
            get { return m_FontStyle; }
            set { m_FontStyle = value; }
        }

        public float lineSpacing
        {
            get { return m_LineSpacing; }
            set { m_LineSpacing = value; }
        }

        public int resizeTextMinSize { set { resizeMin = value; } }

        public int resizeTextMaxSize { set { resizeMax = value; } }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } }
    }

    public class InputField : MonoBehaviour
    {
        internal string m_Text = "";

        public string text { get { return m_Text; } }
    }
}
