/*
 * Closed shapes that can be outlined, filled or both. GraEleWithPenBrush adds a BrushExt holding
 * the brush and sets the draw mode passed in, after the pen base has set Frame. RectGra and
 * EllipseGra keep a bounding rectangle and rebuild the path through base.UpdatePath, which clears
 * it, whenever the rectangle changes. Drag tools rely on this when they assign Rect on each mouse
 * move.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;

using GraEditor.BaseDef;

namespace GraEditor.Elements
{
    public abstract class GraEleWithPenBrush : GraEleWithPen
    {
        protected BrushExt brushExt;

        public GraEleWithPenBrush(Pen pen, Brush brush, GraDrawMode drawMode)
            : base(pen)
        {
            brushExt = new BrushExt();
            brushExt.Brush = brush;
            // Overrides the Frame default set by GraEleWithPen; Frame | Fill gives both outline
            // and fill.
            this.drawMode = drawMode;
        }

        public override BrushExt BrushExt
        {
            get { return brushExt; }
            set { brushExt = value; }
        }
    }

    public class RectGra : GraEleWithPenBrush
    {
        private Rectangle rect;

        public RectGra(Pen pen, Brush brush, GraDrawMode drawMode, Rectangle rect)
            : base(pen,brush,drawMode)
        {
            this.rect = rect;
            UpdatePath();
        }

        public override GraEleType Type
        {
            get { return GraEleType.Rect; }
        }

        public Rectangle Rect
        {
            get { return rect; }
            set { 
                // Assigning Rect rebuilds the path, which is what makes a dragged rectangle redraw
                // at its new size.
                rect = value;
                UpdatePath();
            }
        }

        public override void UpdatePath()
        {
            base.UpdatePath();
            path.AddRectangle(rect);
        }
    }

    /// <summary>
    /// Same geometry as RectGra, also reporting Type Rect; the selection tool uses it in the
    /// background colour to cover an area.
    /// </summary>
    public class EraseRectGra : RectGra
    {
        public EraseRectGra(Pen pen, Brush brush, GraDrawMode drawMode, Rectangle rect)
            : base(pen,brush, drawMode, rect)
        {
        }
    }

    public class EllipseGra : GraEleWithPenBrush
    {
        private Rectangle rect;

        public EllipseGra(Pen pen, Brush brush, GraDrawMode drawMode, Rectangle rect)
            : base(pen, brush, drawMode)
        {
            this.rect = rect;
            UpdatePath();
        }

        public override GraEleType Type
        {
            get { return GraEleType.Ellipse; }
        }

        public Rectangle Rect
        {
            get { return rect; }
            set
            {
                rect = value;
                UpdatePath();
            }
        }

        public override void UpdatePath()
        {
            base.UpdatePath();
            // The ellipse is inscribed in rect, so a square rect gives a circle.
            path.AddEllipse(rect);
        }
    }
}
