/*
 * Rectangle tool that outlines rectangles with the current pen, registered under
 * GraDrawType.FrameRect; all drag behaviour comes from RectDrawTool.
 */
using System;



using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    public class FrameRectDrawTool : RectDrawTool
    {
        public FrameRectDrawTool()
            : base(GraDrawMode.Frame)
        {
        }

        public override GraDrawType Type
        {
            get { return GraDrawType.FrameRect; }
        }
    }
}
