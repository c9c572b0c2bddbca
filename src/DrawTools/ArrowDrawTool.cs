/*
 * Draws an arrow by dragging. A left press adds an ArrowGra whose start and end both sit at the
 * press point. Each move that reaches a new rounded point sets its EndPt and redraws the canvas,
 * and release only stops the tracking. View points go through GetRoundPoint before they are
 * converted to canvas coordinates.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    /// <summary>
    /// Drag a line from the start point; the arrow head is the end cap of the element's own pen.
    /// </summary>
    public class ArrowDrawTool : GraDrawTool
    {
        private ArrowGra arrowGra;

        /// <summary>
        /// The last rounded view point. A move that rounds to the same point skips the update and
        /// the redraw.
        /// </summary>
        private Point ptPre;

        public ArrowDrawTool()
        {
            toolCursor = Cursors.Cross;
        }

        public override GraDrawType Type
        {
            get { return GraDrawType.Arrow; }
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            isDrawing = true;
            ptPre = GetRoundPoint(new Point(e.X, e.Y));
            Point pt = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptPre);
            arrowGra = new ArrowGra(DrawEnvMgr.Instance.Pen, pt, pt);
            // The arrow head is the pen's end cap, so it is drawn at EndPt, the end that follows
            // the mouse.
            arrowGra.PenExt.Pen.CustomEndCap = new AdjustableArrowCap(4, 4);
            Canvas.Instance.AddGra(arrowGra);
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;
            Point ptNow = GetRoundPoint(new Point(e.X, e.Y));
            if (ptNow == ptPre) return;
            ptPre = ptNow;
            arrowGra.EndPt = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptNow);
            Canvas.Instance.Update();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            isDrawing = false;
        }
    }
}
