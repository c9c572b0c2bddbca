/*
 * Holds the current pen, brush and font that drawing tools use for new shapes, as one lazily
 * created instance. The Color setter keeps pen and brush in the same colour, and tools read Pen
 * and Brush when they create elements.
 */
using System.Drawing;

namespace GraEditor.DrawTools
{
    public class DrawEnvMgr
    {
        protected Pen pen;

        protected SolidBrush brush;

        protected Font font;

        private static DrawEnvMgr instance;

        protected DrawEnvMgr()
        {
            // Defaults are a red 1-unit pen, a matching red brush and a 30-point font.
            pen = new Pen(Color.Red,1.0F);
            brush = new SolidBrush(Color.Red);
            font = new Font("宋体",30);
        }

        public static DrawEnvMgr Instance
        {
            get
            {
                if (instance == null)
                    instance = new DrawEnvMgr();
                return instance;
            }
        }

        public Pen Pen
        {
            get { return pen; }
        }

        public Brush Brush
        {
            get { return brush; }
        }

        public Color Color
        {
            set
            {
                // Both are updated so frame and fill stay the same colour; the getter reads only
                // the pen.
                pen.Color = value;
                brush.Color = value;
            }
            get
            {
                return pen.Color;
            }
        }

        public int PenWidth
        {
            set
            {
                pen.Width = value;
            }
            get
            {
                // The pen width is a float, and the cast truncates, so 2.7 reads back as 2.
                return (int)pen.Width;
            }
        }

        public Font Font
        {
            set
            {
                // Replaces the reference only; the previous font is not disposed here.
                this.font = value;
            }
            get
            {
                return font;
            }
        }


    }
}
