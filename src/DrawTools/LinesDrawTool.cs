/*
 * Builds a polyline over several clicks. The first left press adds a LinesGra holding the press
 * point twice. Each later press fixes the moving last corner and appends a new one, and each move
 * replaces that last corner with the rounded mouse point. A right press, a double click and
 * deactivation all end the line through EndLines, which trims the trailing corner. isDrawing spans
 * many mouse events here, so release does nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    /// <summary>
    /// Polyline: each left click fixes a corner, the last corner follows the mouse, and a double
    /// click or a right click ends the line.
    /// </summary>
    public class LinesDrawTool : GraDrawTool
    {
        private LinesGra linesGra;

        /// <summary>
        /// While a line is drawn, the last entry is the corner that follows the mouse, and all
        /// earlier entries are fixed.
        /// </summary>
        private List<Point> pts = new List<Point>();

        public LinesDrawTool()
        {
            toolCursor = Cursors.Cross;
        }

        public override GraDrawType Type
        {
            get { return GraDrawType.Lines; }
        }

        public override string Tip
        {
            get { return "单击添加折点，双击或右击结束"; }
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            // Only the right button ends the line. Any other button, the middle one included,
            // starts a line or adds a corner.
            if (e.Button == MouseButtons.Right)
            {
                EndLines();
                return;
            }
            Point pt = Canvas.Instance.MainView.ConvertViewToCanvasPt(GetRoundPoint(new Point(e.X, e.Y)));
            if (!isDrawing)
            {
                isDrawing = true;
                pts.Clear();
                pts.Add(pt);
                pts.Add(pt);
                linesGra = new LinesGra(DrawEnvMgr.Instance.Pen, pts.ToArray());
                Canvas.Instance.AddGra(linesGra);
                return;
            }
            // The moving corner becomes the click point and a copy is appended. For example, [A,
            // m] with a click at B gives [A, B, B], and the last B then follows the mouse.
            pts[pts.Count - 1] = pt;
            pts.Add(pt);
            linesGra.Pts = pts.ToArray();
            Canvas.Instance.Update();
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;
            pts[pts.Count - 1] = Canvas.Instance.MainView.ConvertViewToCanvasPt(GetRoundPoint(new Point(e.X, e.Y)));
            linesGra.Pts = pts.ToArray();
            Canvas.Instance.Update();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
        }

        public override void OnDoubleClick(EventArgs e)
        {
            EndLines();
        }

        public override bool IsActive
        {
            get { return base.IsActive; }
            set
            {
                // Switching to another tool finishes a line in progress, so no corner is left
                // bound to the mouse.
                base.IsActive = value;
                if (!IsActive)
                    EndLines();
            }
        }

        /// <summary>
        /// Drops the corner that followed the mouse, unless the line would lose its only segment.
        /// </summary>
        private void EndLines()
        {
            if (!isDrawing) return;
            isDrawing = false;
            // [A, B, m] becomes [A, B]. With only [A, m] the trailing point stays, so a line ended
            // before a second click keeps its two points.
            if (pts.Count > 2)
                pts.RemoveAt(pts.Count - 1);
            linesGra.Pts = pts.ToArray();
            Canvas.Instance.Update();
        }
    }
}
