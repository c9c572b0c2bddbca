using System.Drawing;

namespace GraEditor.BaseDef
{
    /// <summary>
    /// Keeps its own copy of the brush; setting Color replaces it with a solid brush of that colour.
    /// </summary>
    public class BrushExt
    {
        private Brush brush;

        public Brush Brush
        {
            get { return brush; }
            set { brush = value == null ? null : (Brush)value.Clone(); }
        }

        public Color Color
        {
            set { brush = new SolidBrush(value); }
        }
    }
}
