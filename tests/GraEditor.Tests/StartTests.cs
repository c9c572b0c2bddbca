/*
 * Checks frmMain's start-up state and saving of explanation pictures. The first test reads the
 * default layout. The others start the form on a picture in a temporary directory, draw with the
 * pencil and save to Explain as <base>_<title>.Explain.png, then read pixels from the written
 * file. Console output is redirected because each save writes the saved path as a line, and
 * finally restores the old writer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GraEditor.DrawTools;
using Xunit;

namespace GraEditor.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsWithBothToolbarsBlankCanvasAndPencil()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start();
                Assert.True(Ui.Get<ToolBar>(fm, "GE_toolBar1").Visible);
                Assert.True(Ui.Get<ToolBar>(fm, "GE_toolBar").Visible);
                Assert.True(Ui.Get<StatusBar>(fm, "GE_statusBar").Visible);
                Assert.Equal(52, Ui.Get<ImageList>(fm, "GE_imageList").Images.Count);
                // A fresh canvas is 600x600 and white, the freehand tool is active with its button
                // pushed, and the title names NewImage.bmp.
                Assert.Equal(new Size(600, 600), Canvas.Instance.Size);
                Assert.Equal(Color.White.ToArgb(), Ui.Pixel(300, 300).ToArgb());
                Assert.Equal(GraDrawType.Freehand, GraDrawToolMgr.Instance.ActiveDrawTool.Type);
                Assert.True(Ui.Get<ToolBarButton>(fm, "tlBtnFreehand").Pushed);
                Assert.Equal("图形编辑器 -- NewImage.bmp", fm.Text);
            });
        }

        [Fact]
        public void ExplainSaveAsksTheNameOnceThenWritesTheSameFile()
        {
            using (TempDir dir = new TempDir())
            {
                string pic = dir.Picture("pic.png", 200, 100, Color.Blue);
                StringWriter output = new StringWriter();
                TextWriter oldOut = Console.Out;
                Console.SetOut(output);
                try
                {
                    Ui.Run(() =>
                    {
                        frmMain fm = Ui.Start100(pic);
                        // Started on a picture, the canvas takes that picture's 200x100 size and
                        // its blue pixels.
                        Assert.Equal(new Size(200, 100), Canvas.Instance.Size);
                        Assert.Equal(Color.Blue.ToArgb(), Ui.Pixel(10, 10).ToArgb());
                        // A pencil stroke along y=20 from x=20 to 60; the saved file must show it
                        // red at (40,20), while (40,60) stays blue.
                        Ui.Drag(fm.CanvasMainView, 20, 20, 60, 20);

                        Ui.Answer(f =>
                        {
                            // The prompt's label that mentions pic.png must also hold the target
                            // path inside the Explain folder.
                            Assert.Contains("Explain" + Path.DirectorySeparatorChar, Ui.All<Label>(f).First(l => l.Text.Contains("pic.png")).Text);
                            Ui.All<TextBox>(f).First().Text = "note";
                            Ui.Press(f, "确定");
                        });
                        Ui.Click(fm, "tlbtnSaveExplain");
                        string saved = Path.Combine("Explain", "pic_note.Explain.png");
                        Assert.Equal(Color.Red.ToArgb(), TempDir.PixelOf(saved, 40, 20).ToArgb());
                        Assert.Equal(Color.Blue.ToArgb(), TempDir.PixelOf(saved, 40, 60).ToArgb());

                        Ui.Drag(fm.CanvasMainView, 20, 60, 60, 60);
                        // No answer lambda is set before this second save, yet the same file is
                        // rewritten and now shows the second stroke at y=60.
                        Ui.Click(fm, "tlbtnSaveExplain");
                        Assert.Equal(Color.Red.ToArgb(), TempDir.PixelOf(saved, 40, 60).ToArgb());
                        // Saving clears IsModified.
                        Assert.False(Canvas.Instance.IsModified);
                        // Each save prints the saved path once, so two saves give exactly two
                        // lines.
                        Assert.Equal(saved + Environment.NewLine + saved + Environment.NewLine, output.ToString());
                    });
                }
                finally
                {
                    Console.SetOut(oldOut);
                }
            }
        }

        [Fact]
        public void StartedWithAnExplainPictureShowsItAndSavesBackToIt()
        {
            using (TempDir dir = new TempDir())
            {
                string pic = dir.Picture("pic.png", 200, 100, Color.Blue);
                // The existing explanation picture is lime, unlike the blue source, so a pixel
                // shows which of the two was loaded.
                string explain = dir.Picture(Path.Combine("Explain", "pic_old.Explain.png"), 200, 100, Color.Lime);
                Ui.Run(() =>
                {
                    frmMain fm = Ui.Start(pic, explain);
                    // Given the explanation path as the second argument, the canvas shows its lime
                    // pixels rather than pic's blue.
                    Assert.Equal(Color.Lime.ToArgb(), Ui.Pixel(10, 10).ToArgb());
                    Canvas.Instance.AddGra(new GraEditor.Elements.RectGra(Pens.Red, Brushes.Red, GraEditor.Elements.GraDrawMode.Fill, new Rectangle(0, 0, 50, 50)));
                    // The save goes back to the explanation path given at start, so the red
                    // rectangle appears at (10,10) in that file.
                    Ui.Click(fm, "tlbtnSaveExplain");
                    Assert.Equal(Color.Red.ToArgb(), TempDir.PixelOf(explain, 10, 10).ToArgb());
                });
            }
        }
    }
}
