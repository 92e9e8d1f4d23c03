// Stand-in for TextMesh Pro's TMP_InputField (TMPro): a field holding the text the child typed.
// There is no keyboard here: the host sets text, as typing would.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        string m_text = string.Empty;

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; }
        }
    }
}
