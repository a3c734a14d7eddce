// Stand-in for Unity's UI and event-system components (namespaces UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events): the fields the scripts set; there is no UI geometry, so no raycast finds UI.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
    }

    public class Dropdown : Behaviour
    {
        public int value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> results) { }
    }

    public class PointerEventData
    {
        public Vector2 position, pressPosition;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
