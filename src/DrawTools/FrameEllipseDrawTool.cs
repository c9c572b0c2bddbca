/*
 * Ellipse tool that creates outlined ellipses, passing GraDrawMode.Frame to the base tool, using a
 * cross cursor and reporting the FrameEllipse type.
 */
using System;


using System.Windows.Forms;

using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    public class FrameEllipseDrawTool : EllipseDrawTool
    {
        public FrameEllipseDrawTool() : base( GraDrawMode.Frame )
        {
            toolCursor = Cursors.Cross;
        }
        public override GraDrawType Type
        {
            get
            {
                return GraDrawType.FrameEllipse;
            }
        }      
    }

 
}
