/*
 * Rectangle selection with copy, cut, paste and erase on the canvas, as one lazily created tool.
 * Dragging draws a dotted black frame that is itself a RectGra in the canvas element list;
 * isSelectRectVisible records whether it is there, so ClearSelectedRect removes it at most once.
 * Copy and Cut capture the selected pixels from the view bitmap into copyImage. Cut and
 * ClearRectGra cover the area with a background-coloured EraseRectGra, and Paste adds a copy of
 * the image at the context-menu position. StateChanged is raised after a selection is made and
 * after the actions that end it.
 */
using System;

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    public class SelectDrawTool : GraDrawTool
    {
        private static SelectDrawTool instance;

        /// <summary>
        /// Per-instance backing delegate, unlike the static activation event in the base class.
        /// </summary>
        private EventHandler OnStateChangedEventHandler;

        private RectGra selectRectGra;

        private Point ptStart;

        private Point ptPre;

        /// <summary>
        /// Set when the frame is added to the canvas list and cleared when it is removed;
        /// ClearSelectedRect relies on it.
        /// </summary>
        private bool isSelectRectVisible;

        //复制
        private Bitmap copyImage;

        //右键菜单粘贴位置
        private Point contextMenuMousePos;

        protected SelectDrawTool()
        {
            isSelectRectVisible = false;
        }

        /// <summary>
        /// Forgets the selection without touching the canvas list or raising StateChanged.
        /// </summary>
        public void ReSet()
        {
            selectRectGra = null;
            isSelectRectVisible = false;
        }

        public static SelectDrawTool Instance
        {
            get
            {
                if (instance == null)
                    instance = new SelectDrawTool();
                return instance;
            }
        }

        public override GraDrawType Type
        {
            get { return GraDrawType.Select; }
        }

        /// <summary>
        /// 选中的矩形区域
        /// </summary>
        public Rectangle SelectRect
        {
            get 
            {
                if (selectRectGra == null) return Rectangle.Empty;
                return selectRectGra.Rect;
            }
        }

        public event EventHandler StateChanged
        {
            add { OnStateChangedEventHandler += value; }
            remove { OnStateChangedEventHandler -= value; }
        }

        public void OnStateChanged()
        {
            if (OnStateChangedEventHandler != null)
                OnStateChangedEventHandler(this, EventArgs.Empty);
        }

        public RectGra SelectRectGra
        {
            get { return selectRectGra; }
            set { selectRectGra = value; }
        }

        /// <summary>
        /// Removes the frame and the selection, then notifies listeners.
        /// </summary>
        public void ClearSelected()
        {
            ClearSelectedRect();
            selectRectGra = null;
            OnStateChanged();
        }

        private void ClearSelectedRect()
        {
            // Guard so the frame is removed and the canvas updated only once.
            if (!isSelectRectVisible) return;
            Canvas.Instance.GraList.Remove(selectRectGra);
            isSelectRectVisible = false;
            Canvas.Instance.Update();
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            ptStart = new Point(e.X, e.Y);

            ptStart = GetRoundPoint(ptStart);

            ptPre = ptStart;

            ptStart = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStart);

            //右键，退出
            if (e.Button == MouseButtons.Right)
            {
                // A right press only records the position and keeps the current selection; no
                // frame is started.
                return;
            }

            //清除上一个选择矩形
            ClearSelectedRect();

            isDrawing = true;

            //要求选择框尽量和颜色无关
            using (Pen p = new Pen(Color.Black, 1.0F))
            {
                // A black dotted pen keeps the frame independent of the current drawing colour.
                p.DashStyle = DashStyle.Dot;
                selectRectGra = new RectGra(p, null, GraDrawMode.Frame, new Rectangle(ptStart, new Size(0, 0)));
            }
            Canvas.Instance.GraList.Add(selectRectGra);

            isSelectRectVisible = true;

            Canvas.Instance.Update();



        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawing) return;

            Point ptEnd = new Point(e.X, e.Y);

            //网格
            ptEnd = GetRoundPoint(ptEnd);

            // Pointer moves inside the same grid cell are ignored.
            if (ptEnd == ptPre) return;
            ptPre = ptEnd;

            ptEnd = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptEnd);

            //按住Shift,为正方形
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                ptEnd = RegularEndPt(ptStart, ptEnd);
            }

            selectRectGra.Rect = CreateValidRect(ptStart, ptEnd);

            Canvas.Instance.Update();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (isDrawing)
            {
                isDrawing = false;
                Rectangle r = selectRectGra.Rect;
                // A selection narrower or shorter than 5 canvas units counts as a click and is
                // dropped without notifying listeners; for example, 4 by 100 is discarded.
                if (r.Width < 5 || r.Height < 5)
                {
                    ClearSelectedRect();
                    selectRectGra = null;
                }
                else
                    OnStateChanged();
            }
        }

        public void AllSelectedRect() //全选
        {
            // Select all starts at the view origin and ends 3 units inside the canvas size,
            // snapped to the grid. With an 800 by 600 canvas and grid 5, the end is (795, 595).
            ptStart = new Point(0, 0);
            ptStart = GetRoundPoint(ptStart);
            ptPre = ptStart;
            ptStart = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStart);
            //清除上一个选择矩形
            ClearSelectedRect();
           
            isDrawing = true;

            //要求选择框尽量和颜色无关
            using (Pen p = new Pen(Color.Black, 1.0F))
            {
                p.DashStyle = DashStyle.Dot;
                selectRectGra = new RectGra(p, null, GraDrawMode.Frame, new Rectangle(ptStart, new Size(0, 0)));
            }
            Canvas.Instance.GraList.Add(selectRectGra);

            isSelectRectVisible = true;
            
            Point ptEnd = new Point(Canvas.Instance.Size.Width - 3, Canvas.Instance.Size.Height - 3); 


            //网格
            ptEnd = GetRoundPoint(ptEnd);

            // If the end snaps onto the start, OnMouseUp drops the zero-size selection.
            if (ptEnd == ptPre)
            {
                OnMouseUp(null);
                return;
            }
            ptPre = ptEnd;

            //按住Shift,为正方形
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                ptEnd = RegularEndPt(ptStart, ptEnd);
            }

            selectRectGra.Rect = CreateValidRect(ptStart, ptEnd);

            Canvas.Instance.Update();
            // Finishes through OnMouseUp, which applies the minimum-size check and raises
            // StateChanged. Passing null works because OnMouseUp does not read its argument.
            OnMouseUp(null);

        }

        public Bitmap CopyImage
        {
            get { return copyImage; }
        }

        /// <summary>
        /// Erases the selected area by adding a filled and framed EraseRectGra in the canvas
        /// background colour on top of it; the covered elements stay in the list.
        /// </summary>
        public void ClearRectGra()
        {
            if (selectRectGra == null)
            {
                return;
            }
            else
            {
                //获取画布的颜色
                Color backCol = Canvas.Instance.BackColor;

                //用背景颜色和背景画刷画矩形区域，达到擦除的目的
                Brush b = new SolidBrush(backCol);
                Pen p = new Pen(backCol);
                EraseRectGra eraseRect = new EraseRectGra(p, b, GraDrawMode.Frame | GraDrawMode.Fill, selectRectGra.Rect);

                b.Dispose();
                p.Dispose();

                // The frame is removed before the erase element is added.
                ClearSelectedRect();
                Canvas.Instance.AddGra(eraseRect);

                selectRectGra = null;

                OnStateChanged();
            }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        public void Cut()
        {
            //创建复制图片
            if (!CreateCopyImage()) return;

            //获取画布的颜色
            Color backCol = Canvas.Instance.BackColor;

            //用背景颜色和背景画刷画矩形区域，达到擦除的目的
            Brush b = new SolidBrush(backCol);
            // Same erase as ClearRectGra; CreateCopyImage has already removed the frame.
            Pen p = new Pen(backCol);
            EraseRectGra eraseRect = new EraseRectGra(p, b, GraDrawMode.Frame | GraDrawMode.Fill, selectRectGra.Rect);

            b.Dispose();
            p.Dispose();

            Canvas.Instance.AddGra(eraseRect);

            selectRectGra = null;

            OnStateChanged();
        }

        private bool CreateCopyImage()
        {
            // Returns false when nothing is selected, so Copy and Cut do nothing.
            if (selectRectGra == null) return false;

            //清除选择矩形
            ClearSelectedRect();

            //相对坐标
            Rectangle r = new Rectangle(new Point(0, 0), selectRectGra.Rect.Size);

            //绝对坐标
            Rectangle r1 = selectRectGra.Rect;
            // r is the destination at the new bitmap's origin and r1 is the selection mapped into
            // view-bitmap pixels. If the mapping changes the size, DrawImage scales the source
            // into r.
            r1 = Canvas.Instance.MainView.ConvertCanvasToViewBitmapRect(r1);


            // The previous capture is disposed before being replaced; pasted elements hold clones,
            // not this bitmap.
            if (copyImage != null)
                copyImage.Dispose();
            copyImage = new Bitmap(r.Width, r.Height);
            Graphics g = Graphics.FromImage(copyImage);
            try
            {
                // Reads pixels from the static view bitmap of MainView, not from the element list.
                g.DrawImage(MainView.ViewBitmap, r, r1.X, r1.Y, r1.Width, r1.Height, GraphicsUnit.Pixel);
            }
            finally
            {
                if (g != null)
                    g.Dispose();
            }

            // Background-coloured pixels become transparent, so a pasted image does not cover what
            // lies under it with background.
            copyImage.MakeTransparent(Canvas.Instance.BackColor);
            return true;
        }

        /// <summary>
        /// 复制
        /// </summary>
        public void Copy()
        {
            if (!CreateCopyImage()) return;

            // Copy drops the selection; CreateCopyImage has already removed the frame.
            selectRectGra = null;

            OnStateChanged();


        }

        /// <summary>
        /// View-coordinate position used by Paste, which converts it to canvas coordinates.
        /// </summary>
        public Point ContextMenuMousePos
        {
            get { return contextMenuMousePos; }
            set { contextMenuMousePos = value; }
        }

        public void Paste()
        {
            // Removes a visible frame even when there is nothing to paste.
            ClearSelectedRect();

            if (copyImage == null) return;

            Point pt = Canvas.Instance.MainView.ConvertViewToCanvasPt(contextMenuMousePos);

            // A clone is stored, so a later copy that disposes copyImage leaves pasted elements
            // intact. The element size is the image's own size, unscaled.
            ImageGra imageGra = new ImageGra(copyImage.Clone() as Image, new Rectangle(pt, new Size(copyImage.Width, copyImage.Height)));
            Canvas.Instance.AddGra(imageGra);
        }

        public override bool IsActive
        {
            set
            {
                base.IsActive = value;

                // On deactivation the frame leaves the canvas, but selectRectGra is kept, so
                // SelectRect still reports it.
                if (!this.IsActive && selectRectGra != null)
                {
                    ClearSelectedRect();
                }
            }
            get { return base.IsActive;  }
        }

    }
}
