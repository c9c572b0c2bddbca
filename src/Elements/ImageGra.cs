/*
 * Canvas element that shows an image stretched into a rectangle; it builds no path and overrides
 * Draw instead.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;

using GraEditor.BaseDef;

namespace GraEditor.Elements
{
    public class ImageGra : GraElement
    {
        private Image image;
        private Rectangle rect;

        public ImageGra(Image image, Rectangle rect)
        {
            this.image = image;
            this.rect = rect;
        }

        public override GraEleType Type
        {
            get { return GraEleType.Image; }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        public Rectangle Rect
        {
            get { return rect; }
            // Changing Rect moves or resizes the image on the next draw; no path is involved.
            set { rect = value; }
        }

        public override void Draw(Graphics g)
        {
            // Rectangle.IsEmpty is true only when location and size are all zero, so besides a
            // null image only that case is skipped.
            if (image == null || rect.IsEmpty) return;
            g.DrawImage(image,rect);
        }

    }
}
