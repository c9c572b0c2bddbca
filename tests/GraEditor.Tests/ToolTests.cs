/*
 * xUnit tests that drive the main form through the Ui helper, feeding simulated mouse presses,
 * moves and toolbar clicks to its canvas view. Each test then checks the elements collected in the
 * shared Canvas.Instance.GraList, their points, and the colours of rendered pixels. Each body runs
 * inside Ui.Run, and the form is opened first with Ui.Start100 or Ui.Start.
 */
using System.Drawing;
using System.Windows.Forms;
using GraEditor.Elements;
using Xunit;

namespace GraEditor.Tests
{
    public class ToolTests
    {
        /// <summary>
        /// Newest element on the canvas, cast to GraElement; on an empty list the index is -1, so
        /// there is nothing to return.
        /// </summary>
        private static GraElement Last
        {
            get { return (GraElement)Canvas.Instance.GraList[Canvas.Instance.GraList.Count - 1]; }
        }

        [Fact]
        public void PencilStrokeFollowsTheMouse()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                Ui.Drag(fm.CanvasMainView, 10, 10, 40, 12, 40, 60, 41, 60);
                FreehandLinesGra stroke = Assert.IsType<FreehandLinesGra>(Last);
                // The press point appears twice, so a four-point drag yields five points.
                Assert.Equal(new[] { new Point(10, 10), new Point(10, 10), new Point(40, 12), new Point(40, 60), new Point(41, 60) }, stroke.Pts);
                // (40,30) lies on the vertical segment from (40,12) to (40,60), so it must carry
                // the red pen colour.
                Assert.Equal(Color.Red.ToArgb(), Ui.Pixel(40, 30).ToArgb());
                // A move after the release must not extend the finished stroke.
                Ui.Mouse(fm.CanvasMainView, "Move", 100, 100);
                Assert.Equal(5, stroke.Pts.Length);
            });
        }

        [Fact]
        public void ArrowEndsInAHeadAtTheRelease()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                Ui.Click(fm, "tlBtnArrow");
                Ui.Drag(fm.CanvasMainView, 100, 100, 150, 100, 200, 100);
                ArrowGra arrow = Assert.IsType<ArrowGra>(Last);
                Assert.Equal(new Point(200, 100), arrow.EndPt);
                // (194,102) sits just behind the release point, inside the arrow head, while
                // (102,102) near the start stays background white.
                Assert.Equal(Color.Red.ToArgb(), Ui.Pixel(194, 102).ToArgb());
                Assert.Equal(Color.White.ToArgb(), Ui.Pixel(102, 102).ToArgb());
                // Drawing the arrow must not leave an arrow cap on the shared pen that later tools
                // draw with.
                Assert.Null(DrawTools.DrawEnvMgr.Instance.Pen.CustomEndCap as System.Drawing.Drawing2D.AdjustableArrowCap);
            });
        }

        [Fact]
        public void PolylineAddsCornersAndEndsOnDoubleOrRightClick()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                MainView view = fm.CanvasMainView;
                Ui.Click(fm, "tlBtnLines");
                Ui.Mouse(view, "Down", 10, 10);
                Ui.Mouse(view, "Move", 100, 10);
                Ui.Mouse(view, "Down", 100, 10);
                Ui.Mouse(view, "Move", 100, 100);
                LinesGra lines = Assert.IsType<LinesGra>(Last);
                // The last point follows the pointer until the next press fixes it as a corner.
                Assert.Equal(new[] { new Point(10, 10), new Point(100, 10), new Point(100, 100) }, lines.Pts);
                Ui.Mouse(view, "Down", 100, 100);
                Ui.Call(view, "OnDoubleClick", System.EventArgs.Empty);
                // Pressing on the last corner and double-clicking ends the line without adding a
                // duplicate corner.
                Assert.Equal(new[] { new Point(10, 10), new Point(100, 10), new Point(100, 100) }, lines.Pts);
                Ui.Mouse(view, "Move", 300, 300);
                Assert.Equal(3, lines.Pts.Length);

                Ui.Mouse(view, "Down", 200, 200);
                Ui.Mouse(view, "Move", 250, 200);
                Ui.Mouse(view, "Down", 250, 200);
                Ui.Mouse(view, "Move", 250, 260);
                Ui.Mouse(view, "Down", 250, 260, MouseButtons.Right);
                // A right press ends the line and drops the point that was following the pointer,
                // leaving only the two fixed corners.
                Assert.Equal(new[] { new Point(200, 200), new Point(250, 200) }, ((LinesGra)Last).Pts);
                Assert.Equal(2, Canvas.Instance.GraList.Count);
            });
        }

        [Fact]
        public void EraserPaintsTheBackgroundColourOverShapes()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                Canvas.Instance.AddGra(new RectGra(Pens.Red, Brushes.Red, GraDrawMode.Fill, new Rectangle(20, 20, 100, 100)));
                Ui.Click(fm, "tlBtnErase");
                Ui.Drag(fm.CanvasMainView, 10, 50, 150, 50);
                Assert.IsType<EraseLinesGra>(Last);
                Assert.Equal(Color.White.ToArgb(), Ui.Pixel(60, 50).ToArgb());
                // Ten pixels below the erase path the rectangle is still red, so the erased band
                // is narrower than that.
                Assert.Equal(Color.Red.ToArgb(), Ui.Pixel(60, 60).ToArgb());
            });
        }

        [Fact]
        public void HandDragsTheZoomedViewAround()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start();
                MainView view = fm.CanvasMainView;
                for (int i = 0; i < 3; i++)
                    Ui.Click(fm, "tlBtnZoomIn");
                // Three zoom-ins make the content large enough for this scroll offset to apply;
                // the getter reports it negated.
                view.AutoScrollPosition = new Point(100, 100);
                Ui.Click(fm, "tlbtnhand");
                Ui.Drag(view, 200, 200, 180, 190, 150, 170);
                // The press-to-release offset of (-50,-30) raises the scroll offset from (100,100)
                // to (150,130).
                Assert.Equal(new Point(-150, -130), view.AutoScrollPosition);
                Ui.Mouse(view, "Move", 0, 0);
                // Moves with no button held after the release do not scroll.
                Assert.Equal(new Point(-150, -130), view.AutoScrollPosition);
                Assert.Empty(Canvas.Instance.GraList);
            });
        }

        [Fact]
        public void UndoTakesEachStrokeArrowAndPolylineWhole()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                MainView view = fm.CanvasMainView;
                Ui.Drag(view, 10, 10, 20, 20, 30, 10, 40, 20);
                Ui.Click(fm, "tlBtnArrow");
                Ui.Drag(view, 100, 100, 150, 150);
                Ui.Click(fm, "tlBtnLines");
                Ui.Mouse(view, "Down", 200, 200);
                Ui.Mouse(view, "Down", 250, 200);
                Ui.Mouse(view, "Down", 250, 250, MouseButtons.Right);
                // The freehand stroke, the arrow and the polyline each count as one element.
                Assert.Equal(3, Canvas.Instance.GraList.Count);
                for (int i = 0; i < 3; i++)
                    Ui.Click(fm, "tlBtnUndo");
                Assert.Empty(Canvas.Instance.GraList);
                // (20,20) lay on the first freehand segment; after the undos it shows the
                // background again.
                Assert.Equal(Color.White.ToArgb(), Ui.Pixel(20, 20).ToArgb());
            });
        }
    }
}
