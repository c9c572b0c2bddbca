/*
 * Creates text in two phases. First the user drags a dark-blue outline rectangle. On release, if
 * the rectangle is large enough, a multiline TextBox is placed over the dragged area on MainView
 * and isJustEditing blocks further drags. Editing ends through EndTextEditing. Clicking outside
 * the box or deactivating the tool commits the text as a TextGra, using the current font and brush
 * and the outline's canvas rectangle. Escape discards it. A single shared instance is reached
 * through Instance.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;
using GraEditor.Elements;
namespace GraEditor.DrawTools
{
    public class TextDrawTool : GraDrawTool
    {
        private static TextDrawTool instance;
        /// <summary>
        /// Created on first access. The constructor is protected, so callers go through this
        /// property.
        /// </summary>
        public static TextDrawTool Instance
        {
            get { if ( instance == null ) instance = new TextDrawTool(); return instance; }
        }
        RectGra rectGra;
        /// <summary>
        /// Canvas coordinates, used to build the preview outline and the final TextGra.
        /// </summary>
        private Point m_ptStart, m_ptEnd, m_ptPre; 
        /// <summary>
        /// View coordinates, used to place the TextBox, which is a child control of MainView.
        /// </summary>
        private Point m_ptStartView, m_ptEndView;

        /// <summary>
        /// True from the moment the TextBox is shown until EndTextEditing runs. While set, drags
        /// are not started.
        /// </summary>
        private bool isJustEditing;

        private TextBox textBox;
        protected TextDrawTool()
        {
            toolCursor = Cursors.Cross;
        }
        public override GraDrawType Type
        {
            get
            {
                return GraDrawType.Text;
            }
        }
        public override string Tip
        {
            get
            {
                return "按“Enter”键停止，点击“ESC”键取消";
            }
        }

        public override bool IsActive
        {
            get
            {
                return base.IsActive;
            }
            set
            {
                base.IsActive = value;
                // Switching away from the tool commits any pending text instead of leaving the box
                // on the view.
                if ( !IsActive )
                {
                    if (textBox != null)
                    {
                       EndTextEditing( true );  
                    }                       
                }
            }
        }

        public override void OnMouseDown( MouseEventArgs e )
        {
            if ( isJustEditing )
            {
                Point p = new Point( e.X, e.Y );

                // Both the click and textBox.Bounds are in MainView client coordinates. A click
                // outside the box commits the text; a click inside changes nothing here.
                if ( !textBox.Bounds.Contains( p ) ) EndTextEditing( true );
            }
            else
            {
                isDrawing = true;
                m_ptStartView = new Point( e.X, e.Y );
                m_ptStartView = GraDrawTool.GetRoundPoint(m_ptStartView);

                m_ptPre = m_ptStartView;
                m_ptStart = Canvas.Instance.MainView.ConvertViewToCanvasPt( m_ptStartView );
                rectGra = new RectGra( Pens.DarkBlue, null, GraDrawMode.Frame, new Rectangle( m_ptStart, new Size( 0, 0 ) ) );

                Canvas.Instance.GraList.Add( rectGra );
                Canvas.Instance.Update();
            }
        }
        public override void OnMouseMove( MouseEventArgs e )
        {
            if ( isJustEditing ) return;
            if ( !isDrawing ) return;
            
            m_ptEndView = new Point( e.X, e.Y );

            m_ptEndView = GraDrawTool.GetRoundPoint(m_ptEndView);
            // 放置抖动
            if ( m_ptEndView == m_ptPre ) return;
            m_ptPre = m_ptEndView;
            m_ptEnd = Canvas.Instance.MainView.ConvertViewToCanvasPt( m_ptEndView );

            rectGra.Rect = GraDrawTool.CreateValidRect( m_ptStart, m_ptEnd );
            Canvas.Instance.Update();
        }
        public override void OnMouseUp( MouseEventArgs e )
        {
            if ( isJustEditing ) return;
            if ( !isDrawing ) return;
            isDrawing = false;

            //删除画出的矩形框，鼠标起始值之差小于5时不再继续
            Canvas.Instance.GraList.Remove( rectGra );
            // As in the image tool, both sides must be under 5 for the drag to be dropped.
            if ( ( rectGra.Rect.Width < 5 ) && ( rectGra.Rect.Height < 5 ) )
            {
                Canvas.Instance.Update();
                return;
            }

            textBox = new TextBox();
            textBox.Multiline = true;

            // Matching the canvas background lets the box blend into the drawing area while the
            // user types.
            textBox.BackColor = Canvas.Instance.BackColor;
            textBox.ForeColor = DrawEnvMgr.Instance.Color;
            Rectangle rect = GraDrawTool.CreateValidRect( m_ptStartView, m_ptEndView );

            // Element 0 of the view matrix is its horizontal scale factor. Multiplying the font
            // size by it makes on-screen text match the view's scale; for example, size 10 at
            // scale 2 becomes 20.
            float ratio = Canvas.Instance.MainView.ViewMatrix.Elements[0];
            textBox.Bounds = rect;

            Font font = DrawEnvMgr.Instance.Font;
            // This Font is created here and disposed in EndTextEditing along with the box.
            textBox.Font = new Font( font.Name, font.Size * ratio );
            Canvas.Instance.MainView.Controls.Add( textBox );
            textBox.Focus();

            textBox.KeyDown += new KeyEventHandler( textBox_KeyDown );

            isJustEditing = true;
        }

        public void EndTextEditing( bool isValid )
        {
            // Makes a second call harmless after the box has already been removed.
            if ( textBox == null ) return;

            isJustEditing = false;
            Canvas.Instance.MainView.Controls.Remove( textBox );

            // The text becomes an element only when editing is confirmed and the box holds at
            // least one character; otherwise it is dropped.
            if ( isValid && textBox.Text != null && textBox.Text.Length != 0 )
            {
                TextGra textGra = new TextGra( textBox.Text, DrawEnvMgr.Instance.Font, DrawEnvMgr.Instance.Brush, rectGra.Rect );

                Canvas.Instance.AddGra( textGra );
                rectGra = null;
            }
            // Frees the scaled font created in OnMouseUp before the box itself is disposed.
            textBox.Font.Dispose();
            textBox.Dispose();
            textBox = null;
            Canvas.Instance.Update();
        }
        void textBox_KeyDown( object sender, KeyEventArgs e )
        {
            if ( textBox == null ) return;
            if ( e.KeyCode == Keys.Return )
            {
                // 添加换行功能
            }
            else if ( e.KeyCode == Keys.Escape )
            {
                // Escape cancels: the box is removed without adding a text element.
                EndTextEditing( false );
            }
        }
    }
}
