// Stand-in for the game engine's UI (UnityEngine.UI): state only, nothing is drawn. Own code
// written from the scripts' calls; see ../shared/engine.md and README.md.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public int fontSize = 14;

        // The height its lines need, each line as high as the font size.
        public float preferredHeight
        {
            get { return text.Split('\n').Length * fontSize; }
        }
    }

    // The engine types into it; here the host sets text and presses the keys.
    public class InputField : Behaviour
    {
        public string text = string.Empty;
        public bool isFocused;

        public void ActivateInputField()
        {
            isFocused = true;
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class RawImage : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
