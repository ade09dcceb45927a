// Stand-in for the TextMesh Pro text components: they keep their text and colour and draw nothing.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        string shown = "";

        public virtual string text { get => shown; set => shown = value ?? ""; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
