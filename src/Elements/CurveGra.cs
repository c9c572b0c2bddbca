/*
 * Line-based elements drawn with a pen only. GraEleWithPen wraps the given pen in a PenExt and
 * defaults the draw mode to Frame. Each subclass stores its points and rebuilds the inherited
 * GraphicsPath in UpdatePath, which its constructor and each point setter call, so the path tracks
 * the points. The erase and freehand classes add no behaviour and differ from LinesGra only by
 * their class.
 */
using System.Drawing;
using GraEditor.BaseDef;

namespace GraEditor.Elements
{
    public abstract class GraEleWithPen : GraElement
    {
        private PenExt penExt;

        public GraEleWithPen(Pen pen)
        {
            penExt = new PenExt();
            penExt.Pen = pen;
            // Frame is the default; GraEleWithPenBrush overwrites it after this constructor runs.
            drawMode = GraDrawMode.Frame;
        }

        public override PenExt PenExt
        {
            get { return penExt; }
            set { penExt = value; }
        }
    }


    public class ArrowGra : GraEleWithPen
    {
        private Point startPt;
        private Point endPt;

        public ArrowGra(Pen pen, Point pt1, Point pt2)
            : base(pen)
        {
            startPt = pt1;
            endPt = pt2;
            UpdatePath();
        }

        public override GraEleType Type
        {
            get { return GraEleType.Arrow; }
        }

        public Point StartPt
        {
            get { return startPt; }
            set
            {
                startPt = value;
                UpdatePath();
            }
        }

        public Point EndPt
        {
            get { return endPt; }
            set
            {
                endPt = value;
                UpdatePath();
            }
        }

        /// <summary>
        /// The path is a single straight segment from start to end.
        /// </summary>
        public override void UpdatePath()
        {
            path.Reset();
            path.AddLine(startPt, endPt);
        }
    }

    public class LineGra : GraEleWithPen
    {
        private Point startPt;
        private Point endPt;

        public LineGra(Pen pen, Point pt1, Point pt2)
            : base(pen)
        {
            startPt = pt1;
            endPt = pt2;
            UpdatePath();
        }

        public override GraEleType Type
        {
            get { return GraEleType.Line; }
        }

        public Point StartPt
        {
            get { return startPt; }
            set
            {
                startPt = value;
                UpdatePath();
            }
        }

        public Point EndPt
        {
            get { return endPt; }
            set
            {
                endPt = value;
                UpdatePath();
            }
        }

        /// <summary>
        /// Same single-segment path as ArrowGra; only Type differs.
        /// </summary>
        public override void UpdatePath()
        {
            path.Reset();
            path.AddLine(startPt, endPt);
        }
    }

    public class LinesGra : GraEleWithPen
    {
        private Point[] pts;

        public LinesGra(Pen pen, Point[] pts)
            : base(pen)
        {
            // The array is stored as given. Later edits to its elements reach the path only after
            // Pts is set again or UpdatePath is called.
            this.pts = pts;
            UpdatePath();
        }

        public override GraEleType Type
        {
            get { return GraEleType.Lines; }
        }

        public Point[] Pts
        {
            get { return pts; }
            set
            {
                pts = value;
                UpdatePath();
            }
        }

        public override void UpdatePath()
        {
            base.UpdatePath();
            // Connects consecutive points into one open polyline: (0,0), (10,0), (10,10) gives two
            // segments.
            path.AddLines(pts);
        }
    }

    /// <summary>
    /// Inherits Type Lines; only the class sets it apart from LinesGra.
    /// </summary>
    public class EraseLinesGra : LinesGra
    {
        public EraseLinesGra(Pen pen, Point[] pts)
            : base(pen, pts)
        { }
    }

    /// <summary>
    /// Inherits Type Lines; only the class sets it apart from LinesGra.
    /// </summary>
    public class FreehandLinesGra : LinesGra
    {
        public FreehandLinesGra(Pen pen, Point[] pts)
            : base(pen, pts)
        { }
    }
}
