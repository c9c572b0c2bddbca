using System;

namespace GraEditor.Elements
{
    public enum GraEleType
    {
        Line,
        Arrow,
        Lines,
        Rect,
        Ellipse,
        Image,
        Text
    }

    /// <summary>
    /// Frame draws the outline, Fill the inside; both may be combined with |.
    /// </summary>
    [Flags]
    public enum GraDrawMode
    {
        Frame = 1,
        Fill = 2
    }
}
