/*
 * Lets the user drag out an ellipse whose drawMode is fixed by the subclass. OnMouseDown passes
 * the press point through GetRoundPoint, converts it to canvas coordinates and adds a zero-size
 * EllipseGra to the canvas. Each OnMouseMove resizes that same element from the start point to the
 * current point and repaints. OnMouseUp only ends the drag. With Shift held, RegularEndPt adjusts
 * the end point; the tip says this draws a circle.
 */
using System.Drawing;

using System.Windows.Forms;

using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    public abstract class EllipseDrawTool:GraDrawTool
    {
        /// <summary>
        /// Set once by the subclass constructor and handed to every EllipseGra this tool creates.
        /// </summary>
        protected GraDrawMode drawMode;

        private EllipseGra ellipseGra;
        private Point m_ptStart;
        /// <summary>
        /// Last point in view coordinates, taken after GetRoundPoint and before conversion, so
        /// moves that land on the same point are skipped.
        /// </summary>
        private Point m_ptPre;
        public EllipseDrawTool( GraDrawMode drawMode )
        {
            this.drawMode = drawMode;
        }
        public override string Tip
        {
            get
            {
                return "按下“shift'键画一个圆";
            }
        }
        public override void OnMouseDown( MouseEventArgs e )
        {
            isDrawing = true;
            m_ptStart = new Point( e.X, e.Y );            
            m_ptStart = GetRoundPoint(m_ptStart);

            // Saved before conversion because OnMouseMove compares view-space points with it.
            m_ptPre = m_ptStart;
            m_ptStart = Canvas.Instance.MainView.ConvertViewToCanvasPt( m_ptStart );
            ellipseGra = new EllipseGra( DrawEnvMgr.Instance.Pen,DrawEnvMgr.Instance.Brush,drawMode, new Rectangle( m_ptStart, new Size( 0, 0 ) ) );            
            Canvas.Instance.AddGra( ellipseGra );
        }
        public override void  OnMouseMove( MouseEventArgs e )
        {
            if ( !isDrawing ) return;
            
            Point ptNow = new Point( e.X, e.Y );
            ptNow = GraDrawTool.GetRoundPoint(ptNow);
            
            // 放置抖动
            if ( ptNow == m_ptPre ) return;
            m_ptPre = ptNow;

            ptNow = Canvas.Instance.MainView.ConvertViewToCanvasPt( ptNow );

            // 画出正方形
            if ( ( Control.ModifierKeys & Keys.Shift ) == Keys.Shift )
            {
                ptNow = RegularEndPt( m_ptStart, ptNow );
            }
            // CreateValidRect lets the drag run up or left of the start point as well as down or
            // right.
            ellipseGra.Rect = CreateValidRect( m_ptStart, ptNow );
            
            Canvas.Instance.Update();
        }
        public override void OnMouseUp( MouseEventArgs e )
        {
            isDrawing = false;
        }
    }
}
