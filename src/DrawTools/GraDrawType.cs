/*
 * Names each drawing tool. Every tool reports one of these from its Type property.
 */
namespace GraEditor.DrawTools
{
    public enum GraDrawType
    {
        Select,
        Line,
        Arrow,
        Lines,
        Freehand,
        Erase,
        FrameRect,
        FillRect,
        FrameEllipse,
        FillEllipse,
        Image,
        Text,
        MobileViews,
        CutFrame
    }
}
