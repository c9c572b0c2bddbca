using System.Drawing;

namespace GraEditor.BaseDef
{
    /// <summary>
    /// Keeps its own copy of the pen, so the caller may dispose or keep changing the one it passed.
    /// </summary>
    public class PenExt
    {
        private Pen pen;

        public Pen Pen
        {
            get { return pen; }
            set { pen = value == null ? null : (Pen)value.Clone(); }
        }

        public Color Color
        {
            set { pen.Color = value; }
        }
    }
}
