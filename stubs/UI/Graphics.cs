// Stand-in for the engine's UnityEngine.UI graphics: Graphic, MaskableGraphic, Text and Image. They keep
// the values set on them and draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        string shown = "";
        public int fontSize = 14;
        [SerializeField] Font usedFont;

        /// <summary>The font: a blank one (the built-in font) unless one was set.</summary>
        public Font font
        {
            get
            {
                if (usedFont == null) usedFont = new Font { name = "Arial" };
                return usedFont;
            }
            set => usedFont = value;
        }

        public virtual string text { get => shown; set => shown = value ?? ""; }

        /// <summary>A plain estimate: half the font size per character.</summary>
        public float preferredWidth => shown.Length * fontSize * 0.5f;
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public Sprite sprite;

        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }
}
