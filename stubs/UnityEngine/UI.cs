// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events): images, texts,
// buttons and their click events. Nothing is drawn; the start prints what they show.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// This stub has only AddListener and Invoke. Unity's UnityEvent also offers RemoveListener,
    /// RemoveAllListeners and listeners set in the editor.
    /// </summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in _listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public bool interactable { get; set; } = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }
}
