using System.Drawing;

namespace GraEditor.BaseDef
{
    /// <summary>
    /// What is needed to build the font again, so no Font object is held by an element.
    /// </summary>
    public class FontData
    {
        private string name;
        private float size;
        private FontStyle style;

        public FontData(Font font)
        {
            if (font == null) return;
            name = font.Name;
            size = font.Size;
            style = font.Style;
        }

        public string Name
        {
            get { return name; }
        }

        public float Size
        {
            get { return size; }
        }

        public FontStyle Style
        {
            get { return style; }
        }

        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(name);
        }
    }
}
