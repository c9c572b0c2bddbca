/*
 * Draws a dash-dot crop frame whose width-to-height ratio follows the static ZoomSize. It reuses
 * the rectangle tool's grid snapping, view-to-canvas conversion and RectGra element, but replaces
 * the press and drag handling. A press adds a zero-size frame to the canvas. Each drag step first
 * builds the rectangle between the two corners, then rescales one side to keep the ratio. Mouse
 * release is inherited and only ends the drag.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using GraEditor.BaseDef;
using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    public class CutFrameRectDrawTool : RectDrawTool
    {
        //成员变量
        private static Size zoomSize = new Size(1, 1);

        private Point ptStart;

        private Point ptPre;

        //属性
        public static Size ZoomSize
        {
            get { return zoomSize; }
            set
            {
                // Each side is clamped on its own, so (0, 3) becomes (1, 3).
                if (value.Width <= 0)
                {
                    value.Width = 1;
                }
                if (value.Height <= 0)
                {
                    value.Height = 1;
                }
                zoomSize = value;
            }
        }

        //构造函数
        public CutFrameRectDrawTool()
            : base(GraDrawMode.Frame)
        {
        }

        public override string Tip
        {
            get { return "根据输入的尺寸的比例绘制裁剪框"; }
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            isDrawing = true;
            ptStart = new Point(e.X, e.Y);
            ptStart = GetRoundPoint(ptStart);
            ptPre = ptStart;
            ptStart = Canvas.Instance.MainView.ConvertViewToCanvasPt(ptStart);

            // The pen is one unit wider than the current drawing pen and dash-dotted, so the frame
            // keeps the user's colour but looks different from drawn rectangles.
            using (Pen p = new Pen(DrawEnvMgr.Instance.Pen.Color, DrawEnvMgr.Instance.Pen.Width + 1.0F))
            {
                p.DashStyle = DashStyle.DashDot;
                RectGra = new RectGra(p, null, GraDrawMode.Frame, new Rectangle(ptStart, new Size(0, 0)));
            }
            Canvas.Instance.AddGra(RectGra);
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

            RectGra.Rect = CreateValidRect(ptStart, ptEnd);

            //高度和宽度的比例符合
            if (Math.Abs(ptEnd.X - ptStart.X) > Math.Abs(ptEnd.Y - ptStart.Y))
            {
                // The side that moved further drives the frame. With ZoomSize 4×3 and a drag of
                // 200 by 50, the width stays 200 and the height becomes 200 × 0.75 = 150.
                float zoomRateH = (float)zoomSize.Height / zoomSize.Width;
                int newSize = Convert.ToInt32(RectGra.Rect.Width * zoomRateH);
                // Only the size changes. The top-left corner from CreateValidRect is kept, so the
                // frame grows right and down from it.
                RectGra.Rect = new Rectangle(RectGra.Rect.X, RectGra.Rect.Y, RectGra.Rect.Width, newSize);
            }
            else
            {
                // Otherwise the height drives. With ZoomSize 4×3 and a drag of 60 by 120, the
                // width becomes 120 × 1.333 ≈ 160.
                float zoomRateW = (float)zoomSize.Width / zoomSize.Height;
                int newSize = Convert.ToInt32(RectGra.Rect.Height * zoomRateW);
                RectGra.Rect = new Rectangle(RectGra.Rect.X, RectGra.Rect.Y, newSize, RectGra.Rect.Height);
            }

            Canvas.Instance.Update();
        }

        public override GraDrawType Type
        {
            get { return GraDrawType.CutFrame; }
        }
    }
}
