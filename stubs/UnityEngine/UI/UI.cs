// Stand-in for Unity's UI module: labels and sliders hold their values; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Slider : Component
    {
        public float value;
        public float maxValue = 1f;
    }
}
