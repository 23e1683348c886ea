// Stand-in for the Unity engine's UI (UnityEngine.UI) and TextMeshPro (TMPro): the widgets keep their values and
// draw nothing; the start's `show` prints their texts and sprites.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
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

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Dropdown : Selectable
    {
        /// <summary>
        /// A plain field: nothing clamps it to the option count or raises onValueChanged, as
        /// Unity's Dropdown.value does.
        /// </summary>
        public int value;
    }

    public class InputField : Selectable
    {
        public string text = "";
        public int characterLimit;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
        public float fontSize = 36f;
    }

    public class TextMeshPro : Renderer
    {
        public string text = "";
    }
}

// Imported by the game's scripts, no member used.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform { }
}
