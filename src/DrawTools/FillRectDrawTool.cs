/*
 * Rectangle tool whose shapes are filled with the current brush and not outlined, registered under
 * GraDrawType.FillRect.
 */
using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    public class FillRectDrawTool : RectDrawTool
    {
        public FillRectDrawTool()
            :base(GraDrawMode.Fill)
        {
        }

        public override GraDrawType Type
        {
            get { return GraDrawType.FillRect; }
        }
    }
}
