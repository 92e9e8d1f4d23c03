// Stand-in for TextMesh Pro's TextMeshProUGUI (TMPro): a UI graphic that holds a string. The
// color, enabled and rectTransform come from the engine stand-in's Graphic; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        string m_text = string.Empty;

        /// <summary>The text as set, rich-text tags (e.g. &lt;color=red&gt;) included.</summary>
        public string text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; }
        }
    }
}
