/*
 * Records one freehand stroke. A left press starts a point list in canvas coordinates and adds one
 * stroke element to the canvas. Each move appends the new point and hands the element a fresh
 * array built from the list. Release ends the stroke. CreateGra is virtual, so a subclass can
 * supply another LinesGra kind for the same gesture.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    /// <summary>
    /// The pencil: dragging with the left button draws one stroke through every mouse position.
    /// </summary>
    public class FreehandDrawTool : GraDrawTool
    {
        private LinesGra linesGra;

        /// <summary>
        /// Reused for every stroke and cleared on each left press. The element receives ToArray
        /// copies, never the list itself.
        /// </summary>
        private List<Point> pts = new List<Point>();

        public FreehandDrawTool()
        {
            toolCursor = Cursors.Cross;
        }

        public override GraDrawType Type
        {
            get { return GraDrawType.Freehand; }
        }

        /// <summary>
        /// The stroke element, with the pen of this tool.
        /// </summary>
        protected virtual LinesGra CreateGra(Point[] points)
        {
            return new FreehandLinesGra(DrawEnvMgr.Instance.Pen, points);
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            isDrawing = true;
            Point pt = Canvas.Instance.MainView.ConvertViewToCanvasPt(new Point(e.X, e.Y));
            pts.Clear();
            // The press point goes in twice, so the stroke holds two points, one zero-length
            // segment, before the mouse moves.
            pts.Add(pt);
            pts.Add(pt);
            linesGra = CreateGra(pts.ToArray());
            Canvas.Instance.AddGra(linesGra);
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;
            Point pt = Canvas.Instance.MainView.ConvertViewToCanvasPt(new Point(e.X, e.Y));
            // Unlike the arrow and polyline tools, points here are not rounded. A move landing on
            // the same canvas point as the last one adds nothing.
            if (pt == pts[pts.Count - 1]) return;
            pts.Add(pt);
            linesGra.Pts = pts.ToArray();
            Canvas.Instance.Update();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            isDrawing = false;
        }
    }
}
