/*
 * Draws a straight line by dragging. OnMouseDown creates a LineGra with the current pen, with both
 * ends at the converted press point. Each OnMouseMove moves only its end point and repaints.
 * Holding Shift locks the line to horizontal or vertical, whichever axis the pointer moved further
 * along. ptStart stays in view coordinates, so the Shift check and the jitter check both work in
 * view space, and only the final point is converted to the canvas.
 */
using System;

using System.Drawing;

using System.Windows.Forms;
using GraEditor.Elements;
using GraEditor.Properties;


namespace GraEditor.DrawTools
{
    public class LineDrawTool : GraDrawTool
    {
        
        private LineGra lineGra;
        private Point ptStart;
        private Point ptPre;
        public LineDrawTool()
        {
            // The cursor is built from the pen resource, resized to 64 by 64.
            Bitmap bitmap = new Bitmap(Resources.pen,new Size(64,64));
            toolCursor = new Cursor(bitmap.GetHicon());
        }
        public override GraDrawType Type
        {
            get
            {
                return GraDrawType.Line;
            }
        }
        public override string Tip
        {
            get
            {
                return "按下“shift'键绘制水平或垂直线";
            }
        }
        public override void OnMouseDown( MouseEventArgs e )
        {
            isDrawing = true;
            ptStart = new Point( e.X, e.Y );
            ptStart = GraDrawTool.GetRoundPoint(ptStart);
            ptPre = ptStart;

            // A separate converted copy is used so ptStart keeps its view coordinates for the
            // Shift check.
            Point pt = Canvas.Instance.MainView.ConvertViewToCanvasPt( ptStart );
            lineGra = new LineGra( DrawEnvMgr.Instance.Pen, pt, pt );
            Canvas.Instance.AddGra( lineGra );
        }
        public override void OnMouseMove( MouseEventArgs e )
        {
            if ( !isDrawing ) return;
            Point ptNow = new Point( e.X, e.Y );
            ptNow = GraDrawTool.GetRoundPoint(ptNow);
            
            if ( ( Control.ModifierKeys & Keys.Shift ) == Keys.Shift )
            {
                // For example, start (10,10) and pointer (50,20) give dx 40 and dy 10. Since dy is
                // smaller, Y is reset to 10 and the line is horizontal. When dx equals dy, X is
                // locked, giving a vertical line.
                int dx = Math.Abs( ptNow.X - ptStart.X );
                int dy = Math.Abs( ptNow.Y - ptStart.Y );
                if ( dy < dx )
                    ptNow.Y = ptStart.Y ;
                else
                {
                    ptNow.X = ptStart.X ;
                }                
            } 
                //放置抖动
            if ( ptNow == ptPre ) return;

             // Stored after the Shift adjustment, so a locked line only repaints when its locked
             // position changes.
             ptPre = ptNow;
            
            ptNow = Canvas.Instance.MainView.ConvertViewToCanvasPt( ptNow );           


            // Only the end point changes; the start point fixed in OnMouseDown is kept.
            lineGra.EndPt = ptNow;
            Canvas.Instance.Update();
        }
        public override void OnMouseUp( MouseEventArgs e )
        {
            isDrawing = false;
        }
    }
}
