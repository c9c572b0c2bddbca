/*
 * Shared drag logic for rectangle tools. A press adds a zero-size RectGra at the grid-snapped
 * point, and each move resizes it toward the snapped pointer and redraws. Release ends the drag
 * and leaves the shape on the canvas. Subclasses only choose the GraDrawMode and the GraDrawType.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using GraEditor.BaseDef;
using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    public abstract class RectDrawTool : GraDrawTool
    {
        protected GraDrawMode drawMode;

        private RectGra rectGra;

        private Point ptStart;

        /// <summary>
        /// Last snapped point in view coordinates, compared before conversion so moves within one
        /// grid cell cause no redraw.
        /// </summary>
        private Point ptPre;

        public override string Tip
        {
            get { return "按下“shift'键画一个正方形"; }
        }

        public RectDrawTool(GraDrawMode drawMode)
        {
            this.drawMode = drawMode;
            this.toolCursor = Cursors.Cross;
        }

        public RectGra RectGra
        {
            get { return rectGra; }
            set { rectGra = value; }
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            isDrawing = true;
            ptStart = new Point(e.X, e.Y);
            ptStart = GetRoundPoint(ptStart);
            ptPre = ptStart;
            // Snapping happens in view coordinates first; only the start point is stored in canvas
            // coordinates.
            ptStart = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStart);

            // Uses the current pen and brush from DrawEnvMgr; the draw mode decides which of them
            // Draw uses.
            rectGra = new RectGra(DrawEnvMgr.Instance.Pen, DrawEnvMgr.Instance.Brush, drawMode, new Rectangle(ptStart, new Size(0, 0)));
            Canvas.Instance.AddGra(rectGra);
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;

            Point ptEnd = new Point(e.X, e.Y);

            //网格
            ptEnd = GetRoundPoint(ptEnd);

            if (ptEnd == ptPre) return;
            ptPre = ptEnd;

            ptEnd = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptEnd);

            //按住Shift,为正方形
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                // With Shift held, the end point is pushed out to make a square (see
                // RegularEndPt).
                ptEnd = RegularEndPt(ptStart, ptEnd);
            }

            rectGra.Rect = CreateValidRect(ptStart, ptEnd);

            Canvas.Instance.Update();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            // The rectangle stays on the canvas as drawn.
            isDrawing = false;
        }

    }
}
