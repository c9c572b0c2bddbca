/*
 * UI tests that drive the main form with clicks, drags, keys and dialog answers. Each checks the
 * element list, element geometry and rendered pixels of the shared Canvas. In tests that begin
 * with Ui.Start100, the expected view points and canvas points coincide. Colours are compared by
 * ToArgb, because Color equality also compares names, so Color.Red never equals a pixel colour
 * with the same value.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GraEditor.DrawTools;
using GraEditor.Elements;
using Xunit;

namespace GraEditor.Tests
{
    public class CanvasTests
    {
        private static int Argb(Color c)
        {
            return c.ToArgb();
        }

        /// <summary>
        /// The most recently added element, the one Undo would take next.
        /// </summary>
        private static GraElement Last
        {
            get { return (GraElement)Canvas.Instance.GraList[Canvas.Instance.GraList.Count - 1]; }
        }

        [Fact]
        public void RectanglesAndEllipsesFrameOrFillInTheChosenColourAndWidth()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                DrawEnvMgr.Instance.Color = Color.Red;
                // The width chosen here is checked at the end. A shape drawn after zooming in
                // still has a 4-wide pen, so zooming does not change stored pen widths.
                Ui.Get<ContextMenu>(fm, "muPenWidth").MenuItems[3].PerformClick();
                Ui.Click(fm, "tlBtnFrameRect");
                Ui.Drag(fm.CanvasMainView, 100, 100, 150, 130, 200, 160);
                // The rectangle spans the first and last points, (100,100) to (200,160), giving
                // 100 by 60. The point in between does not widen it.
                Assert.Equal(new Rectangle(100, 100, 100, 60), ((RectGra)Last).Rect);
                DrawEnvMgr.Instance.Color = Color.Blue;
                Ui.Click(fm, "tlBtnFillEllipse");
                Ui.Drag(fm.CanvasMainView, 300, 300, 400, 400);

                // A 4-wide pen centred on the edge at y 100 covers y 98 to 102, so both 101 and 98
                // are red. The unfilled inside at y 130 stays white.
                Assert.Equal(Argb(Color.Red), Argb(Ui.Pixel(150, 101)));
                Assert.Equal(Argb(Color.Red), Argb(Ui.Pixel(150, 98)));
                Assert.Equal(Argb(Color.White), Argb(Ui.Pixel(150, 130)));
                // The centre of the ellipse from (300,300) to (400,400) is blue. (302,302) lies in
                // the bounding box but about 68 pixels from the centre, outside the 50 radius, so
                // it stays white.
                Assert.Equal(Argb(Color.Blue), Argb(Ui.Pixel(350, 350)));
                Assert.Equal(Argb(Color.White), Argb(Ui.Pixel(302, 302)));

                Ui.Click(fm, "tlBtnZoomIn");
                Ui.Drag(fm.CanvasMainView, 10, 10, 60, 60);
                Assert.Equal(4f, Last.PenExt.Pen.Width);
            });
        }

        [Fact]
        public void ShapesLandWhereTheMouseWentAtAnyZoomAndScroll()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start();
                MainView view = fm.CanvasMainView;
                Ui.Click(fm, "tlBtnZoomIn");
                Ui.Click(fm, "tlBtnZoomIn");
                // Elements[0] is the matrix's x scale. The status bar shows it formatted with
                // "p0", a whole percent.
                float rate = view.ViewMatrix.Elements[0];
                Assert.Equal(rate.ToString("p0"), Ui.Get<StatusBarPanel>(fm, "sbPanelViewScale").Text);
                view.AutoScrollPosition = new Point(100, 80);
                // Set with positive values, AutoScrollPosition reads back zero or negative and
                // clamped. The read-back value is what the checks below use.
                Point scroll = view.AutoScrollPosition;
                Assert.NotEqual(Point.Empty, scroll);

                Ui.Click(fm, "tlBtnFrameEllipse");
                Ui.Drag(view, 200, 150, 400, 350);
                Rectangle r = ((EllipseGra)Last).Rect;
                // The expected canvas X is (view X - scroll X) / rate. For example, at rate 2 with
                // scroll -100, (200 + 100) / 2 = 150. The range of ±1 allows for rounding.
                Assert.InRange(r.X, (200 - scroll.X) / rate - 1, (200 - scroll.X) / rate + 1);
                Assert.InRange(r.Bottom, (350 - scroll.Y) / rate - 1, (350 - scroll.Y) / rate + 1);

                Ui.Mouse(view, "Down", 200, 150);
                Ui.Mouse(view, "Move", 263, 121);
                // Both status texts are compared as exact strings, so their spacing matters.
                Assert.Equal("X= 265 Y= 120", Ui.Get<StatusBarPanel>(fm, "sbPanelMousePos").Text);
                Assert.EndsWith("宽= 65 高= 30", Ui.Get<StatusBarPanel>(fm, "sbPanelViewScale").Text);
                Ui.Mouse(view, "Up", 263, 121);

                Ui.Click(fm, "tlBtnZoomResume");
                // This checks only that the scroll height fits the panel after the reset, not a
                // particular scale.
                Assert.True(view.AutoScrollMinSize.Height <= Ui.Get<Panel>(fm, "panelView").Height);
                Ui.Click(fm, "tlBtnZoomOut");
                // After zooming out, the status text still follows the matrix scale.
                Assert.Equal(view.ViewMatrix.Elements[0].ToString("p0"), Ui.Get<StatusBarPanel>(fm, "sbPanelViewScale").Text);
            });
        }

        [Fact]
        public void LineToolDrawsFromPressToRelease()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                Ui.Click(fm, "tlBtnLine");
                // As with the rectangle, the line ends at the last point, (150,90), and the middle
                // point is passed over.
                Ui.Drag(fm.CanvasMainView, 50, 50, 120, 80, 150, 90);
                LineGra line = (LineGra)Last;
                Assert.Equal(new Point(50, 50), line.StartPt);
                Assert.Equal(new Point(150, 90), line.EndPt);
            });
        }

        [Fact]
        public void TextIsKeptByAClickOutsideAndDroppedByEscOrWhenEmpty()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                MainView view = fm.CanvasMainView;
                Ui.Click(fm, "tlBtnText");
                Ui.Drag(view, 50, 50, 250, 120);
                TextBox box = view.Controls.OfType<TextBox>().Single();
                // The text box covers the dragged frame, 200 by 70 from (50,50).
                Assert.Equal(new Rectangle(50, 50, 200, 70), box.Bounds);
                box.Text = "说明";
                // A press outside the box keeps its text as a TextGra and removes the box.
                Ui.Mouse(view, "Down", 400, 400);
                Assert.Equal("说明", ((TextGra)Last).Text);
                Assert.Empty(view.Controls.OfType<TextBox>());

                // Counted after the first text is kept. Neither the text dropped by Escape nor the
                // empty box from the third drag may add an element.
                int count = Canvas.Instance.GraList.Count;
                Ui.Mouse(view, "Up", 400, 400);
                Ui.Drag(view, 50, 200, 250, 260);
                box = view.Controls.OfType<TextBox>().Single();
                box.Text = "丢弃";
                // The box still holds text when Escape arrives, so this shows that Escape drops
                // even non-empty text.
                Ui.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                Ui.Drag(view, 50, 300, 250, 360);
                // Switching tools closes the third, empty box without adding an element.
                Ui.Click(fm, "tlBtnLine");
                Assert.Equal(count, Canvas.Instance.GraList.Count);
                Assert.Empty(view.Controls.OfType<TextBox>());
            });
        }

        [Fact]
        public void PictureToolPlacesTheChosenFileIntoTheDraggedFrame()
        {
            using (TempDir dir = new TempDir())
            {
                string pic = dir.Picture("small.png", 10, 10, Color.Lime);
                string bad = Path.Combine(dir.Path, "bad.png");
                File.WriteAllText(bad, "no picture");
                Ui.Run(() =>
                {
                    frmMain fm = Ui.Start100();
                    Ui.Click(fm, "tlBtnImage");
                    // A 2 by 2 drag adds no element, and no dialog answer is prepared before it.
                    Ui.Drag(fm.CanvasMainView, 100, 100, 102, 102);
                    Assert.Empty(Canvas.Instance.GraList);

                    // With a null file, the drag still adds nothing and the view bitmap at
                    // (150,100) stays white.
                    Ui.Answer(f => Ui.ChooseFile(f, null));
                    Ui.Drag(fm.CanvasMainView, 100, 100, 200, 150);
                    Assert.Empty(Canvas.Instance.GraList);
                    Assert.Equal(Argb(Color.White), Argb(MainView.ViewBitmap.GetPixel(150, 100)));

                    // A file holding text instead of a picture adds nothing either. A further form
                    // is answered with OK along the way.
                    Ui.Answer(f => Ui.ChooseFile(f, bad));
                    Ui.Answer(f => f.DialogResult = DialogResult.OK);
                    Ui.Drag(fm.CanvasMainView, 100, 100, 200, 150);
                    Assert.Empty(Canvas.Instance.GraList);

                    Ui.Answer(f => Ui.ChooseFile(f, pic));
                    Ui.Drag(fm.CanvasMainView, 100, 100, 200, 150);
                    // The 10 by 10 lime picture is stretched into the 100 by 50 frame, so
                    // (190,140), near its far corner, is lime.
                    Assert.Equal(new Rectangle(100, 100, 100, 50), ((ImageGra)Last).Rect);
                    Assert.Equal(Argb(Color.Lime), Argb(Ui.Pixel(190, 140)));
                });
            }
        }

        [Fact]
        public void SelectionCopiesCutsPastesAndErases()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                MainView view = fm.CanvasMainView;
                Canvas.Instance.AddGra(new RectGra(Pens.Red, Brushes.Red, GraDrawMode.Fill, new Rectangle(20, 20, 40, 40)));
                Ui.Click(fm, "tlBtnSelect");
                // A 2 by 40 drag leaves no selection.
                Ui.Drag(view, 10, 10, 12, 50);
                Assert.Null(SelectDrawTool.Instance.SelectRectGra);

                Ui.Drag(view, 10, 10, 70, 70);
                // The 60 by 60 drag encloses the red square at 20..60 and becomes the selection
                // exactly.
                Assert.Equal(new Rectangle(10, 10, 60, 60), SelectDrawTool.Instance.SelectRect);
                Ui.Key(fm, Keys.Control | Keys.C);
                Assert.True(Ui.Get<ToolStripMenuItem>(fm, "pasteMenuItem").Enabled);
                // A menu paste lands at the menu position. The copy spans 300..360, with the red
                // square's copy at 310..350, so (330,330) is red and (302,302) falls in the white
                // margin.
                SelectDrawTool.Instance.ContextMenuMousePos = new Point(300, 300);
                Ui.Menu(fm, "粘贴");
                Assert.Equal(new Rectangle(300, 300, 60, 60), ((ImageGra)Last).Rect);
                Assert.Equal(Argb(Color.Red), Argb(Ui.Pixel(330, 330)));
                Assert.Equal(Argb(Color.White), Argb(Ui.Pixel(302, 302)));

                Ui.Drag(view, 10, 10, 70, 70);
                // Cut adds an EraseRectGra that whitens the frame. A paste by key lands at the
                // origin, not the menu position set earlier, so the red copy covers 10..50 and
                // (30,30) is red again.
                Ui.Key(fm, Keys.Control | Keys.X);
                Assert.IsType<EraseRectGra>(Last);
                Assert.Equal(Argb(Color.White), Argb(Ui.Pixel(40, 40)));
                Ui.Key(fm, Keys.Control | Keys.V);
                Assert.Equal(new Rectangle(0, 0, 60, 60), ((ImageGra)Last).Rect);
                Assert.Equal(Argb(Color.Red), Argb(Ui.Pixel(30, 30)));

                Ui.Key(fm, Keys.Control | Keys.A);
                // The expected select-all frame is 595 square on the 600 by 600 canvas.
                Assert.Equal(new Rectangle(0, 0, 595, 595), SelectDrawTool.Instance.SelectRect);
                // Delete erases the whole selection, so the pasted red at (30,30) turns white.
                Ui.Key(fm, Keys.Delete);
                Assert.Equal(Argb(Color.White), Argb(Ui.Pixel(30, 30)));

                Ui.Drag(view, 10, 10, 70, 70);
                Ui.Key(fm, Keys.Escape);
                Assert.Null(SelectDrawTool.Instance.SelectRectGra);
                // Escape clears the selection. No element with a non-solid pen may stay in the
                // list, so no dashed frame is left behind.
                Assert.DoesNotContain(Canvas.Instance.GraList.Cast<GraElement>(), g => g.PenExt != null && g.PenExt.Pen.DashStyle != System.Drawing.Drawing2D.DashStyle.Solid);
            });
        }

        [Fact]
        public void UndoAndRedoByButtonAndKeyWithButtonsFollowingTheLists()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                ToolBarButton undo = Ui.Get<ToolBarButton>(fm, "tlBtnUndo");
                ToolBarButton redo = Ui.Get<ToolBarButton>(fm, "tlBtnRedo");
                // Both buttons start disabled on an empty canvas and then track whether each list
                // has anything to move.
                Assert.False(undo.Enabled);
                Assert.False(redo.Enabled);
                // Without choosing a tool, a drag still adds one element, which enables undo.
                Ui.Drag(fm.CanvasMainView, 10, 10, 50, 50);
                Assert.True(undo.Enabled);

                Ui.Click(fm, "tlBtnUndo");
                Assert.Empty(Canvas.Instance.GraList);
                Assert.False(undo.Enabled);
                Assert.True(redo.Enabled);
                Ui.Key(fm, Keys.Control | Keys.Y);
                Assert.Single(Canvas.Instance.GraList);
                Assert.False(redo.Enabled);
                Assert.True(undo.Enabled);
                Ui.Key(fm, Keys.Control | Keys.Z);
                Assert.Empty(Canvas.Instance.GraList);

                // Drawing after an undo empties the redo list, so the undone element can no longer
                // come back.
                Ui.Drag(fm.CanvasMainView, 10, 10, 50, 50);
                Assert.Empty(GraEditStackMgr.Instance.GraRedoList);
            });
        }

        [Fact]
        public void NewAsksToSaveAChangedPictureThenStartsTheChosenCanvas()
        {
            using (TempDir dir = new TempDir())
            {
                Ui.Run(() =>
                {
                    frmMain fm = Ui.Start100();
                    Ui.Drag(fm.CanvasMainView, 10, 10, 50, 50);

                    // Cancel at the save question stops New and keeps the drawing.
                    Ui.Answer(f => f.DialogResult = DialogResult.Cancel);
                    Ui.Click(fm, "tlBtnNew");
                    Assert.Single(Canvas.Instance.GraList);

                    // No skips saving. Cancelling the canvas dialog that follows still keeps the
                    // drawing.
                    Ui.Answer(f => f.DialogResult = DialogResult.No);
                    Ui.Answer(f => Ui.Press(f, "取消"));
                    Ui.Click(fm, "tlBtnNew");
                    Assert.Single(Canvas.Instance.GraList);

                    string file = Path.Combine(dir.Path, "first.png");
                    // Yes saves to the chosen file before the canvas dialog. The stroke from
                    // (10,10) to (50,50) puts red at (30,30) in that file.
                    Ui.Answer(f => f.DialogResult = DialogResult.Yes);
                    Ui.Answer(f => Ui.ChooseFile(f, file));
                    Ui.Answer(f =>
                    {
                        Assert.Equal("新建画图", f.Text);
                        NewCanvasCfg cfg = (NewCanvasCfg)f;
                        cfg.CanvasSize = new Size(300, 200);
                        cfg.CanvasBackColor = Color.Yellow;
                        Ui.Press(f, "确定");
                    });
                    Ui.Click(fm, "tlBtnNew");
                    Assert.Equal(Argb(Color.Red), Argb(TempDir.PixelOf(file, 30, 30)));
                    // The new canvas takes the dialog's size and colour and drops all elements.
                    // The title shows the default name.
                    Assert.Equal(new Size(300, 200), Canvas.Instance.Size);
                    Assert.Empty(Canvas.Instance.GraList);
                    Assert.Equal(Argb(Color.Yellow), Argb(Ui.Pixel(30, 30)));
                    Assert.Equal("图形编辑器 -- NewImage.bmp", fm.Text);
                    Ui.Drag(fm.CanvasMainView, 10, 10, 50, 50);
                    // Drawing goes back to the freehand tool. Clicking its button again leaves no
                    // tool active.
                    Assert.IsType<FreehandLinesGra>(Last);
                    Ui.Click(fm, "tlBtnFreehand");
                    Assert.Null(GraDrawToolMgr.Instance.ActiveDrawTool);
                });
            }
        }

        [Fact]
        public void OpenSaveAndSaveAsWithTheNameInTheTitle()
        {
            using (TempDir dir = new TempDir())
            {
                string pic = dir.Picture("open.png", 120, 80, Color.Blue);
                string copy = Path.Combine(dir.Path, "copy.bmp");
                string bad = Path.Combine(dir.Path, "bad.png");
                File.WriteAllText(bad, "no picture");
                Ui.Run(() =>
                {
                    frmMain fm = Ui.Start100();
                    Ui.Answer(f => Ui.ChooseFile(f, pic));
                    Ui.Click(fm, "tlBtnOpen");
                    // Opening a picture sizes the canvas to it and puts its path in the title.
                    Assert.Equal(new Size(120, 80), Canvas.Instance.Size);
                    Assert.Equal("图形编辑器 -- " + pic, fm.Text);
                    Ui.Answer(f => Ui.ChooseFile(f, bad));
                    Ui.Answer(f => f.DialogResult = DialogResult.OK);
                    Ui.Click(fm, "tlBtnOpen");
                    // A text file named .png fails to open and leaves the canvas at 120 by 80.
                    Assert.Equal(new Size(120, 80), Canvas.Instance.Size);
                    Ui.Drag(fm.CanvasMainView, 10, 10, 50, 50);
                    Assert.IsType<FreehandLinesGra>(Last);

                    // A second main form starts, and the newest open form is used from here on.
                    Ui.Start100();
                    fm = (frmMain)Application.OpenForms.Cast<Form>().Last();
                    Canvas.Instance.OpenFile(pic, true);
                    Ui.Drag(fm.CanvasMainView, 10, 10, 50, 10);
                    // A change adds "*" to the title. Save writes the opened file and removes the
                    // mark, and the horizontal stroke at y 10 makes (30,10) red in that file.
                    Assert.EndsWith("*", fm.Text);
                    Ui.Click(fm, "tlBtnSave");
                    Assert.Equal("图形编辑器 -- " + pic, fm.Text);
                    Assert.Equal(Argb(Color.Red), Argb(TempDir.PixelOf(pic, 30, 10)));

                    Ui.Answer(f => Ui.ChooseFile(f, copy));
                    Ui.Click(fm, "tlbtnSaves");
                    // Save As writes the new file and makes it the canvas name.
                    Assert.Equal(Argb(Color.Red), Argb(TempDir.PixelOf(copy, 30, 10)));
                    Assert.Equal(copy, Canvas.Instance.Name);
                });
            }
        }

        [Fact]
        public void ResetDropsTheDrawingAndKeepsThePicture()
        {
            using (TempDir dir = new TempDir())
            {
                string pic = dir.Picture("pic.png", 200, 100, Color.Blue);
                Ui.Run(() =>
                {
                    frmMain fm = Ui.Start100(pic);
                    Ui.Drag(fm.CanvasMainView, 10, 10, 50, 50);
                    Ui.Click(fm, "tlbtnreload");
                    // Reload drops every element but reopens the same picture. Its blue shows at
                    // (30,30), and the canvas counts as unchanged.
                    Assert.Empty(Canvas.Instance.GraList);
                    Assert.Equal(Argb(Color.Blue), Argb(Ui.Pixel(30, 30)));
                    Assert.Equal(pic, Canvas.Instance.Name);
                    Assert.False(Canvas.Instance.IsModified);
                });
            }
        }

        [Fact]
        public void CanvasPropertiesChangeSizeAndBackgroundAndRecolourErasedStrokes()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                Canvas.Instance.AddGra(new RectGra(Pens.Red, Brushes.Red, GraDrawMode.Fill, new Rectangle(20, 20, 100, 100)));
                Ui.Click(fm, "tlBtnErase");
                // The erase stroke along y 50 crosses the red square that spans 20..120.
                Ui.Drag(fm.CanvasMainView, 10, 50, 150, 50);
                Ui.Answer(f =>
                {
                    NewCanvasCfg cfg = (NewCanvasCfg)f;
                    Assert.Equal("设置画布属性", cfg.Text);
                    // The properties dialog is a NewCanvasCfg under another title, and it opens
                    // with the current 600 by 600 white canvas.
                    Assert.Equal(new Size(600, 600), cfg.CanvasSize);
                    Assert.Equal(Argb(Color.White), Argb(cfg.CanvasBackColor));
                    cfg.CanvasSize = new Size(400, 300);
                    cfg.CanvasBackColor = Color.Yellow;
                    Ui.Press(f, "确定");
                });
                Ui.Menu(fm, "设置画布属性");
                Assert.Equal(new Size(400, 300), Canvas.Instance.Size);
                // After the background turns yellow, the erased pixels at (60,50) show yellow, not
                // the old white. The untouched red at (60,80) stays, and (300,200) inside the new
                // 400 by 300 canvas is yellow.
                Assert.Equal(Argb(Color.Yellow), Argb(Ui.Pixel(60, 50)));
                Assert.Equal(Argb(Color.Red), Argb(Ui.Pixel(60, 80)));
                Assert.Equal(Argb(Color.Yellow), Argb(Ui.Pixel(300, 200)));
            });
        }
    }
}
