// Stand-in for Unity's UI components (UnityEngine.UI): each keeps the value that scripts set and
// the host shows; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        float fill = 1;
        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (Action call in listeners) call(); }
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
