/*
 * Base for the editor's mouse-driven drawing tools. Subclasses implement the press, move and
 * release handlers and report a GraDrawType, which the tool manager uses as the lookup key. The
 * base supplies shared helpers for grid snapping, square constraining and turning two corners into
 * a rectangle. Switching IsActive syncs the toolbar button, raises a static event shared by all
 * tools and swaps the view cursor for the tool's cursor.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GraEditor.DrawTools
{
    public abstract class GraDrawTool
    {
        private GraDrawToolMgr drawToolMgr;

        /// <summary>
        /// Subclasses set this between a press and a release; move handlers ignore events while it
        /// is false.
        /// </summary>
        protected bool isDrawing;

        private ToolBarButton tblBtn;

        private Cursor oldCursor;
        /// <summary>
        /// Cursor shown while the tool is active; null leaves the view cursor untouched.
        /// </summary>
        protected Cursor toolCursor;

        /// <summary>
        /// Static, so changing it affects every tool at once.
        /// </summary>
        public static int gridSize = 5; //网格大小，坐标按此值对齐

        public abstract GraDrawType Type { get; }

        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="e"></param>
        public abstract void OnMouseDown(MouseEventArgs e);

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="e"></param>
        public abstract void OnMouseMove(MouseEventArgs e);


        /// <summary>
        /// 鼠标释放事件
        /// </summary>
        /// <param name="e"></param>
        public abstract void OnMouseUp(MouseEventArgs e);

        public GraDrawTool()
        {
     
        }

        public GraDrawToolMgr DrawToolMgr
        {
            set { drawToolMgr = value; }
            get { return drawToolMgr; }
        }



        public ToolBarButton TblBtn
        {
            get { return tblBtn; }
            set { tblBtn = value; }
        }

        /// <summary>
        /// Static backing delegate: a handler subscribed here hears activation changes of every
        /// tool, with the changed tool as sender.
        /// </summary>
        private static EventHandler OnActiveStateChangedEventHandler;
        public static event EventHandler ActiveStateChanged
        {
            add { OnActiveStateChangedEventHandler += value; }
            remove { OnActiveStateChangedEventHandler -= value; }
        }

        public void OnActiveStateChanged()
        {
            if (OnActiveStateChangedEventHandler != null)
                OnActiveStateChangedEventHandler(this, EventArgs.Empty);
        }

        private bool isActive;
        public virtual bool IsActive
        {
            set
            {
                isActive = value;
                // TblBtn must be assigned before the tool is activated or deactivated.
                tblBtn.Pushed = isActive;
                OnActiveStateChanged();

                if (toolCursor != null)
                {
                    if (isActive)
                    {
                        // The view's current cursor is saved on activation and put back on
                        // deactivation.
                        oldCursor = Canvas.Instance.MainView.Cursor;
                        Canvas.Instance.MainView.Cursor = toolCursor;
                    }
                    else
                        Canvas.Instance.MainView.Cursor = oldCursor;

                }
            }
            get { return isActive; }
        }

        public virtual string Tip
        {
            get { return ""; }
        }

        /// <summary>
        /// Builds a cursor from cursor file bytes, read through a memory stream.
        /// </summary>
        public Cursor CreateCursor(byte[] resoures)
        {
            return new Cursor(new MemoryStream(resoures));
        }

        public static Point GetRoundPoint(Point pt)
        {
            // Rounds each coordinate to the nearest multiple of gridSize: with 5, 7 becomes 5 and
            // 8 becomes 10. Integer division truncates toward zero, so negative values round
            // differently; for example, -3 becomes 0.
            int x = ((pt.X + gridSize / 2) / gridSize) * gridSize;
            int y = ((pt.Y + gridSize / 2) / gridSize) * gridSize;
            return new Point(x, y);
        }

        public static Point RegularEndPt(Point ptStart, Point ptEnd)
        {
            int xMove = Math.Abs(ptEnd.X - ptStart.X);
            int yMove = Math.Abs(ptEnd.Y - ptStart.Y);
            // Both offsets are set to the larger movement while keeping the drag direction, so
            // start (10,10) and end (40,25) give (40,40). An end equal to the start on an axis is
            // taken as the negative direction.
            int move = Math.Max(xMove, yMove);

            int x = 0;
            int y = 0;

            if (ptEnd.X > ptStart.X)
                x = ptStart.X + move;
            else
                x = ptStart.X - move;

            if (ptEnd.Y > ptStart.Y)
                y = ptStart.Y + move;
            else
                y = ptStart.Y - move;
            return new Point(x, y);
        }

        public static Rectangle CreateValidRect(Point pt1, Point pt2)
        {
            // Orders the two corners so width and height are never negative: (50,20) and (10,40)
            // give X 10, Y 20, width 40, height 20.
            int x = Math.Min(pt1.X, pt2.X);
            int y = Math.Min(pt1.Y, pt2.Y);
            int width = Math.Abs(pt2.X - pt1.X);
            int height = Math.Abs(pt2.Y - pt1.Y);

            return new Rectangle(new Point(x, y), new Size(width, height));
        }

        /// <summary>
        /// Optional hooks with empty defaults; only tools that need double-click or key handling
        /// override them.
        /// </summary>
        public virtual void OnDoubleClick(EventArgs e)
        {

        }

        public virtual void OnKeyDown(KeyEventArgs e)
        {

        }

        public virtual void OnKeyUp(KeyEventArgs e)
        {

        }


    }
}
