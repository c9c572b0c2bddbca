/*
 * Base for canvas elements: it holds a GraphicsPath and a GraDrawMode flag set, and draws by
 * filling and outlining the path. PenExt and BrushExt return null here, so subclasses that draw in
 * Frame or Fill mode have to supply them.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;

using GraEditor.BaseDef;

namespace GraEditor.Elements
{
    public abstract class GraElement
    {
        protected GraDrawMode drawMode;

        protected GraphicsPath path;

        public GraElement()
        {
            path = new GraphicsPath();
        }

        public GraDrawMode DrawMode
        {
            get { return drawMode; }
            set { drawMode = value; }
        }

        public GraphicsPath Path
        {
            get { return path; }
        }

        /// <summary>
        /// Subclasses call this first and then add their figure to the emptied path.
        /// </summary>
        public virtual void UpdatePath()
        {
            path.Reset();
        }

        public abstract GraEleType Type { get; }

        public virtual PenExt PenExt
        {
            get { return null; }
            set { }
        }

        public virtual BrushExt BrushExt
        {
            get { return null; }
            set { }
        }

        public virtual void Draw(Graphics g)
        {
            // Filling happens before outlining, so the frame stays visible over the fill.
            if ((drawMode & GraDrawMode.Fill) == GraDrawMode.Fill)
            {
                // BrushExt is null in this base class; Fill mode relies on a subclass providing
                // it.
                g.FillPath(BrushExt.Brush, path);
            }

            if ((drawMode & GraDrawMode.Frame) == GraDrawMode.Frame)
            {
                g.DrawPath(PenExt.Pen, path);
            }
        }
    }
}
