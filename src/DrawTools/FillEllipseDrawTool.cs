/*
 * Ellipse tool that creates filled ellipses, passing GraDrawMode.Fill to the base tool, using a
 * cross cursor and reporting the FillEllipse type.
 */
using System;


using System.Windows.Forms;

using GraEditor.Elements;

namespace GraEditor.DrawTools
{ 
    public class FillEllipseDrawTool : EllipseDrawTool
    {
        public FillEllipseDrawTool()
            : base( GraDrawMode.Fill )
        {
            toolCursor = Cursors.Cross;
        }
        public override GraDrawType Type
        {
            get
            {
                return GraDrawType.FillEllipse;
            }
        }
    }

 
}
