// Stand-in for Unity's UI package (UnityEngine.UI) and its events (UnityEngine.Events): Text, Image,
// InputField, and Button with its image and onClick, which the host wires as a scene would.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        Image targetImage;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        // The Image of the button's own object, as Unity sets it up.
        public Image image
        {
            get { return targetImage ?? (targetImage = GetComponent<Image>() ?? gameObject.AddComponent<Image>()); }
        }
    }
}
