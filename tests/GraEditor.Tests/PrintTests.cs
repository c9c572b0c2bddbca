/*
 * Checks print preview, printing and page setup end to end on one scene: a red 200x200 square on a
 * yellow canvas, crossed by an eraser stroke. Preview results come from the PrintPreviewControl's
 * first page image. Printing goes to the default print queue, whose PDF output PrintedPage finds
 * by comparing the PDF folder before and after, then rasterises with pdftoppm and loads as a
 * Bitmap. Pages are judged by sampled pixel counts, red present and yellow absent, and by their
 * aspect for orientation.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GraEditor.Elements;
using Xunit;

namespace GraEditor.Tests
{
    /// <summary>
    /// Needs the stand-in printer (stubs/start-printer.sh): a default CUPS queue writing PDF files.
    /// </summary>
    public class PrintTests
    {
        /// <summary>
        /// A red square with an eraser stroke across it, on a yellow canvas.
        /// </summary>
        private static frmMain StartWithErasedSquare()
        {
            frmMain fm = Ui.Start100();
            // The yellow background shows whether the canvas colour leaks onto a page, since the
            // page checks count yellow samples.
            Canvas.Instance.BackColor = Color.Yellow;
            Canvas.Instance.AddGra(new RectGra(Pens.Red, Brushes.Red, GraDrawMode.Fill, new Rectangle(0, 0, 200, 200)));
            Ui.Click(fm, "tlBtnErase");
            // The eraser drag runs across the square's middle at y=100.
            Ui.Drag(fm.CanvasMainView, 0, 100, 200, 100);
            return fm;
        }

        private static Bitmap PreviewPage(Form dialog)
        {
            PrintPreviewControl control = ((PrintPreviewDialog)dialog).PrintPreviewControl;
            // The first page image is read only once page_infos is no longer null.
            Ui.Settle(() => Ui.Get<PreviewPageInfo[]>(control, "page_infos") != null);
            // new Bitmap(Image) makes a copy, so the caller owns and disposes the result
            // independently of the control.
            return new Bitmap(Ui.Get<PreviewPageInfo[]>(control, "page_infos")[0].Image);
        }

        private static int CountPixels(Bitmap page, Func<Color, bool> match)
        {
            int count = 0;
            // Only every second row and column is read, a quarter of the pixels, so counts are
            // about a quarter of the matching area.
            for (int y = 0; y < page.Height; y += 2)
                for (int x = 0; x < page.Width; x += 2)
                    if (match(page.GetPixel(x, y)))
                        count++;
            return count;
        }

        private static bool IsRed(Color c)
        {
            // A tolerant red test, so blended or rasterised edges still count.
            return c.R > 200 && c.G < 60 && c.B < 60;
        }

        [Fact]
        public void PreviewShowsTheShapesWithErasedStrokesWhite()
        {
            Ui.Run(() =>
            {
                frmMain fm = StartWithErasedSquare();
                Ui.Answer(f =>
                {
                    using (Bitmap page = PreviewPage(f))
                    {
                        Assert.True(CountPixels(page, IsRed) > 100);
                        // No bright-yellow samples may appear: the canvas background is not on the
                        // page, and the erased stroke is not yellow.
                        Assert.Equal(0, CountPixels(page, c => c.R > 200 && c.G > 200 && c.B < 60));
                        // Height above width means a portrait page.
                        Assert.True(page.Height > page.Width);
                    }
                    f.Close();
                });
                Ui.Click(fm, "tlbtnprintpreview");
                // After the preview closes, the on-screen canvas still shows yellow at (100,100),
                // a point on the eraser line.
                Assert.Equal(Color.Yellow.ToArgb(), Ui.Pixel(100, 100).ToArgb());
            });
        }

        /// <summary>
        /// Prints the erased square after setUp, and returns the printed page as a picture.
        /// </summary>
        private static Bitmap PrintedPage(Action<frmMain> setUp)
        {
            string pdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
            // Existing files are recorded so that only the PDF made by this print is taken.
            string[] before = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir) : new string[0];
            Ui.Run(() =>
            {
                frmMain fm = StartWithErasedSquare();
                setUp(fm);
                Ui.Click(fm, "tlbtnprint");
            });

            string pdf = null;
            // Polls every half second for at most 60 tries, about 30 seconds in all.
            for (int i = 0; i < 60 && pdf == null; i++)
            {
                Thread.Sleep(500);
                if (Directory.Exists(pdfDir))
                    pdf = Directory.GetFiles(pdfDir).Except(before).FirstOrDefault();
            }
            Assert.NotNull(pdf);
            // A further second passes before conversion so the file is not read while it may still
            // be written.
            Thread.Sleep(1000);
            string png = Path.Combine(Path.GetTempPath(), "GraEditorTests-print");
            // -r 50 renders at 50 dpi and -singlefile writes only the first page to the given
            // prefix plus ".png", which is read back below.
            Process.Start("pdftoppm", "-png -r 50 -singlefile \"" + pdf + "\" " + png).WaitForExit();
            File.Delete(pdf);
            // The bytes are loaded into memory first, so the PNG can be deleted while the Bitmap
            // stays usable.
            Bitmap page = new Bitmap(new MemoryStream(File.ReadAllBytes(png + ".png")));
            File.Delete(png + ".png");
            return page;
        }

        [Fact]
        public void PrintAfterAPreviewWritesAPdfPageHoldingTheShapes()
        {
            Action<frmMain> preview = fm =>
            {
                Ui.Answer(f =>
                {
                    // The preview is rendered and thrown away; the print that follows must still
                    // carry the shapes.
                    PreviewPage(f).Dispose();
                    f.Close();
                });
                Ui.Click(fm, "tlbtnprintpreview");
            };
            using (Bitmap page = PrintedPage(preview))
            {
                Assert.True(CountPixels(page, IsRed) > 20);
                Assert.Equal(0, CountPixels(page, c => c.R > 200 && c.G > 200 && c.B < 60));
                Assert.True(page.Height > page.Width);
            }
        }

        /// <summary>
        /// Mono's preview leaves page settings aside, so the printed page shows them.
        /// </summary>
        [Fact]
        public void PageSetupOpensOnTheDocumentAndIsUsedByTheNextPrint()
        {
            Action<frmMain> landscape = fm =>
            {
                Ui.Answer(f =>
                {
                    Ui.Settle(() => false);
                    // Page setup must open in portrait, the document's current setting, before
                    // landscape is selected.
                    Assert.True(Ui.All<RadioButton>(f).Single(r => r.Name == "radio_portrait").Checked);
                    Ui.All<RadioButton>(f).Single(r => r.Name == "radio_landscape").Checked = true;
                    Ui.Press(f, "OK");
                });
                Ui.Click(fm, "tlbtnprintSet");
            };
            using (Bitmap page = PrintedPage(landscape))
            {
                // The landscape choice reaches the following print, so the PDF page is wider than
                // tall.
                Assert.True(page.Width > page.Height);
                Assert.True(CountPixels(page, IsRed) > 20);
            }
        }
    }
}
