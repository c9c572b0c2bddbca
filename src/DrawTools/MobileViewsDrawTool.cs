using System.Drawing;
using System.Windows.Forms;

namespace GraEditor.DrawTools
{
    /// <summary>
    /// The hand: dragging moves the view's scroll position with the mouse.
    /// </summary>
    public class MobileViewsDrawTool : GraDrawTool
    {
        private Point ptStart;

        private Point scrollStart;

        public MobileViewsDrawTool()
        {
            toolCursor = Cursors.Hand;
        }

        public override GraDrawType Type
        {
            get { return GraDrawType.MobileViews; }
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            isDrawing = true;
            ptStart = new Point(e.X, e.Y);
            scrollStart = Canvas.Instance.MainView.AutoScrollPosition;
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;
            // AutoScrollPosition reads negative and is set with positive offsets.
            Canvas.Instance.MainView.AutoScrollPosition = new Point(ptStart.X - e.X - scrollStart.X, ptStart.Y - e.Y - scrollStart.Y);
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            isDrawing = false;
        }
    }
}
