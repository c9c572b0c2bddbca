/*
 * Places an image by dragging a target rectangle. During the drag, a dark-blue outline RectGra is
 * shown through Canvas.Instance.GraList. On release the outline is removed. If the area is big
 * enough, a file dialog asks for a bitmap, which is added to the canvas as an ImageGra stretched
 * over the dragged rectangle. The outline is only a preview and never stays on the canvas.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;
using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    public class ImageDrawTool : GraDrawTool
    {
        private RectGra rectGra;
        private Point ptStart;
        private Point ptPre;

        public ImageDrawTool()
        {
            toolCursor = Cursors.Cross;
        }

        public override GraDrawType Type
        {
            get
            {
                return GraDrawType.Image;
            }
        }

        public override void OnMouseDown( MouseEventArgs e )
        {
            isDrawing = true;
            ptStart = new Point( e.X, e.Y );
            ptStart = GraDrawTool.GetRoundPoint(ptStart);
            ptPre= ptStart;
            ptStart = Canvas.Instance.MainView.ConvertViewToCanvasPt( ptStart );
            // Preview outline only: a fixed dark-blue pen, no brush and frame mode, independent of
            // the current drawing settings.
            rectGra = new RectGra( Pens.DarkBlue, null, GraDrawMode.Frame, new Rectangle( ptStart, new Size( 0, 0 ) ) );
            // Added straight to GraList because it is removed again in OnMouseUp.
            Canvas.Instance.GraList.Add( rectGra );
            Canvas.Instance.Update();
        }
        public override void OnMouseMove( MouseEventArgs e )
        {
            if ( !isDrawing ) return;
            Point ptNow = new Point( e.X, e.Y );
            ptNow = GraDrawTool.GetRoundPoint(ptNow);
            if ( ( Control.ModifierKeys & Keys.Shift ) == Keys.Shift )
            {
                ptNow = RegularEndPt( ptStart, ptNow );
            }
            //放置抖动
            if ( ptNow == ptPre ) return;
            ptPre = ptNow;
            ptNow = Canvas.Instance.MainView.ConvertViewToCanvasPt( ptNow );
            rectGra.Rect = GraDrawTool.CreateValidRect( ptStart, ptNow );
             
            Canvas.Instance.Update();
        }
        public override void OnMouseUp( MouseEventArgs e )
        {
            if ( !isDrawing ) return;
            isDrawing = false;

            //删除画出的矩形框，鼠标起始值之差小于5时不再继续
            Canvas.Instance.GraList.Remove( rectGra );
            Canvas.Instance.Update();
            // A drag is dropped only when both sides are under 5. For example, 3 by 10 still goes
            // on to the dialog because the height reaches 5.
            if ( ( rectGra.Rect.Width < 5 ) && ( rectGra.Rect.Height < 5 ) )
            {
                return;
            }

            // 加载图像资源，载入到画布上
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "位图文件(*.bmp;*.jpg;*.gif;*.png)|*.bmp;*.jpg;*.gif;*.png|Bitmap files (*.bmp)|*.bmp|Jpg files (*.jpg)|*.jpg|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            // Any result other than OK, such as cancelling, adds nothing.
            if ( dlg.ShowDialog() == DialogResult.OK )
            {
                Bitmap bitmap = null;
                try
                {
                    // If the file cannot be read, the exception is reported in a message box and
                    // bitmap stays null, so the check below adds no element.
                    bitmap = new Bitmap( dlg.FileName );
                }
                catch ( Exception ex )
                {
                    MessageBox.Show( "载入图像出错 - " + ex.Message );
                }
                if ( bitmap != null )
                {
                    // The image takes the rectangle in canvas coordinates from the preview.
                    ImageGra imageGra = new ImageGra( bitmap, rectGra.Rect );
                    Canvas.Instance.AddGra( imageGra );
                }
                //在载入前，画布中的图片大小如矩形框内图片大小一样
                
            }
            rectGra = null;
        }

    }
}
