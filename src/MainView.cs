/*
 * A scrolling control that shows the canvas. UpdateView renders the whole canvas through
 * viewMatrix into one bitmap and sets the scroll size, and OnPaint only copies that bitmap at the
 * scroll offset. Mouse, double-click and key-down events reach the active tool before the base
 * handlers run. Tools turn client points into canvas points with ConvertViewToCanvasPt. ScaleView
 * changes the matrix and renders again.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using GraEditor.DrawTools;

namespace GraEditor
{
    /// <summary>
    /// Shows the canvas through ViewMatrix and hands the mouse and keys to the active drawing tool.
    /// Client points are view points; ConvertViewToCanvasPt undoes the scroll and the matrix.
    /// </summary>
    public class MainView : UserControl
    {
        /// <summary>
        /// Static, so every MainView shares the one bitmap that the last UpdateView rendered.
        /// </summary>
        private static Bitmap viewBitmap;

        private Matrix viewMatrix = new Matrix();

        public MainView()
        {
            DoubleBuffered = true;
            AutoScroll = true;
        }

        /// <summary>
        /// The canvas rendered at view scale, not scrolled.
        /// </summary>
        public static Bitmap ViewBitmap
        {
            get { return viewBitmap; }
        }

        public Matrix ViewMatrix
        {
            get { return viewMatrix; }
            set { viewMatrix = value; }
        }

        private GraDrawTool ActiveDrawTool
        {
            get { return GraDrawToolMgr.Instance.ActiveDrawTool; }
        }

        public void ScaleView(float rate)
        {
            // Scalings multiply: a rate of 2 applied twice gives 4, and 0.5 then undoes one 2.
            viewMatrix.Scale(rate, rate);
            UpdateView();
        }

        /// <summary>
        /// Renders the canvas into ViewBitmap at once and sizes the scroll area to it.
        /// </summary>
        public void UpdateView()
        {
            Size size = ConvertCanvasToViewBitmapRect(new Rectangle(Point.Empty, Canvas.Instance.Size)).Size;
            // A canvas scaled below one pixel still gets a 1x1 bitmap, since Bitmap rejects a zero
            // size.
            size = new Size(Math.Max(size.Width, 1), Math.Max(size.Height, 1));
            // The bitmap is reallocated only when the size changes. Otherwise the old one is
            // reused and drawn over.
            if (viewBitmap == null || viewBitmap.Size != size)
            {
                if (viewBitmap != null)
                    viewBitmap.Dispose();
                viewBitmap = new Bitmap(size.Width, size.Height);
            }
            using (Graphics g = Graphics.FromImage(viewBitmap))
            {
                g.Transform = viewMatrix;
                Canvas.Instance.Draw(g);
            }
            AutoScrollMinSize = size;
            Invalidate();
        }

        public Point ConvertViewToCanvasPt(Point pt)
        {
            // AutoScrollPosition reads zero or negative, so subtracting it adds the scroll offset.
            // For example, scrolled by (100, 80), client point (200, 150) becomes (300, 230). The
            // inverse of a scale of 2 then gives canvas point (150, 115).
            Point[] pts = { new Point(pt.X - AutoScrollPosition.X, pt.Y - AutoScrollPosition.Y) };
            // The inverse is taken on a clone, so viewMatrix keeps its transform.
            using (Matrix m = viewMatrix.Clone())
            {
                m.Invert();
                m.TransformPoints(pts);
            }
            return pts[0];
        }

        public Rectangle ConvertCanvasToViewBitmapRect(Rectangle rect)
        {
            // Only the top-left and bottom-right corners are transformed, which matches the pure
            // scaling that ScaleView applies. UpdateView uses the size of the result for the
            // bitmap and the scroll area.
            Point[] pts = { rect.Location, new Point(rect.Right, rect.Bottom) };
            viewMatrix.TransformPoints(pts);
            return GraDrawTool.CreateValidRect(pts[0], pts[1]);
        }

        public void contextMenu1_Popup(object sender, EventArgs e)
        {
            // Stored in client coordinates, taken from the screen mouse position when the menu
            // opens.
            SelectDrawTool.Instance.ContextMenuMousePos = PointToClient(Control.MousePosition);
        }

        public void OnKeyUpTool(KeyEventArgs e)
        {
            if (ActiveDrawTool != null)
                ActiveDrawTool.OnKeyUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (viewBitmap != null)
                e.Graphics.DrawImage(viewBitmap, AutoScrollPosition.X, AutoScrollPosition.Y, viewBitmap.Width, viewBitmap.Height);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The tool handles the press before base raises MouseDown to other handlers. The other
            // handlers below keep the same order.
            if (ActiveDrawTool != null)
                ActiveDrawTool.OnMouseDown(e);
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (ActiveDrawTool != null)
                ActiveDrawTool.OnMouseMove(e);
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (ActiveDrawTool != null)
                ActiveDrawTool.OnMouseUp(e);
            base.OnMouseUp(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (ActiveDrawTool != null)
                ActiveDrawTool.OnDoubleClick(e);
            base.OnDoubleClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (ActiveDrawTool != null)
                ActiveDrawTool.OnKeyDown(e);
            base.OnKeyDown(e);
        }
    }
}
