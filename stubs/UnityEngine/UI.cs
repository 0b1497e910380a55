// Stand-in for Unity's UI (UnityEngine.UI) and its event system (UnityEngine.EventSystems): plain components
// with the fields the scripts set and read. Nothing is drawn.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Selectable : EventSystems.UIBehaviour { }

    public class Button : Selectable { }
    public class Toggle : Selectable { public bool isOn; }
    public class Slider : Selectable { public float value; }
    public class Scrollbar : Selectable { }
    public class ScrollRect : EventSystems.UIBehaviour { }
}
