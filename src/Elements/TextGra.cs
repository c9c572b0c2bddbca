/*
 * Text element that stores its font as FontData and draws the string with its brush inside a
 * layout rectangle. It passes no pen, uses Fill mode and builds no path.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;

using GraEditor.BaseDef;

namespace GraEditor.Elements
{
    public class TextGra : GraEleWithPenBrush
    {
        private Rectangle rect;
        private String text;
        private FontData fontData;

        public TextGra(String text,Font font,Brush brush, Rectangle rect )
            :base(null,brush,GraDrawMode.Fill)
        {
            // Only font data is kept; a Font is rebuilt from it on each Draw.
            fontData = new FontData(font);
            this.text = text;
            this.rect = rect;
        }

        public override GraEleType Type
        {
            get { return GraEleType.Text; }
        }

        public Rectangle Rect
        {
            get { return rect; }
            set { rect = value; }
        }

        public String Text
        {
            get { return text; }
            set { text = value; }
        }

        public FontData FontData
        {
            get { return fontData; }
            set { fontData = value; }
        }

        public override void Draw(Graphics g)
        {
            // Empty font data draws nothing.
            if (fontData.IsEmpty()) return;
            Font font = new Font(fontData.Name, fontData.Size, fontData.Style);
            try
            {
                // The rectangle acts as a layout box, so long text wraps within its width.
                g.DrawString(text, font, this.brushExt.Brush, rect);
            }
            finally
            {
                // The temporary font is disposed after each draw.
                if (font != null)
                    font.Dispose();
            }
        }

    }
}
