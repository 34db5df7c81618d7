// A plain stand-in for TextMeshPro and Unity UI, not those packages: a text and a slider.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        /// <summary>
        /// Unlike Unity's Slider, no clamping to a range.
        /// </summary>
        public float value;
    }
}
