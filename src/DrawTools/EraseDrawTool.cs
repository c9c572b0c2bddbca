/*
 * Turns an eraser stroke's points into an erase lines element, drawn in the canvas background
 * colour at the current pen width.
 */
using System.Drawing;

using GraEditor.Elements;

namespace GraEditor.DrawTools
{
    /// <summary>
    /// Draws like the pencil, in the canvas background colour.
    /// </summary>
    public class EraseDrawTool : FreehandDrawTool
    {
        public override GraDrawType Type
        {
            get { return GraDrawType.Erase; }
        }

        protected override LinesGra CreateGra(Point[] points)
        {
            // The temporary pen is disposed as soon as the element is built.
            using (Pen p = new Pen(Canvas.Instance.BackColor, DrawEnvMgr.Instance.Pen.Width))
            {
                return new EraseLinesGra(p, points);
            }
        }
    }
}
