// Stand-in for Unity's UI (UnityEngine.UI): what a screen shows, with no drawing.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        float sliderValue;
        public float value
        {
            get { return sliderValue; }
            // Always clamps to 0..1 here; Unity clamps to minValue..maxValue and fires
            // onValueChanged.
            set { sliderValue = Mathf.Clamp(value, 0f, 1f); }
        }
    }

    public class Button : Behaviour { }

    public class Shadow : Behaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
    }

    public class Outline : Shadow { }
}
