// Stands in for the Unity engine's UI: a text's string, and a button that the host's part clicks
// with onClick.Invoke(). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (Action call in listeners.ToList())
                {
                    call();
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Present so that the scripts' using of this namespace resolves; they call nothing in it.
    /// </summary>
    public class EventSystem : Component
    {
    }
}
