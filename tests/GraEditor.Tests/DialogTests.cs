/*
 * Exercises frmMain's modal dialogs for the explanation title, the colour and the font, and checks
 * that toolbar visibility persists across restarts. Each dialog lambda reads or sets controls,
 * some reached by member names such as "internalcolor", "owner" and "fontListBox", then presses a
 * button. The result is then checked on canvas pixels, toolbar icons, the status bar or files on
 * disk. The restart test writes GraEditor.cfg beside the test binaries and deletes it in finally,
 * so later tests begin with the default toolbars.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GraEditor.Tests
{
    public class DialogTests
    {
        [Fact]
        public void ExplainTitleStartsFromTheProductNameAndCancelSavesNothing()
        {
            using (TempDir dir = new TempDir())
            {
                string pic = dir.Picture("pic.png", 50, 50, Color.Blue);
                Ui.Run(() =>
                {
                    frmMain fm = Ui.Start(pic);
                    fm.ExplainProductName = "产品";
                    Ui.Answer(f =>
                    {
                        // The title box is prefilled from ExplainProductName, which is set just
                        // before.
                        Assert.Equal("产品", Ui.All<TextBox>(f).Single().Text);
                        Ui.Press(f, "取消");
                    });
                    // tlbtnSaveExplain_Click returns false on cancel, and no Explain directory
                    // exists afterwards, so nothing was written.
                    Assert.False(fm.tlbtnSaveExplain_Click());
                    Assert.False(Directory.Exists("Explain"));

                    Ui.Answer(f => Ui.Press(f, "确定"));
                    Assert.True(fm.tlbtnSaveExplain_Click());
                    // The name joins the picture's base name and the title: "pic" with "产品" gives
                    // pic_产品.Explain.png in Explain, relative to the current directory.
                    Assert.True(File.Exists(Path.Combine("Explain", "pic_产品.Explain.png")));
                });
            }
        }

        [Fact]
        public void ColourChosenInTheDialogDrawsTheNextShapeAndShowsOnTheStrips()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                // choose finds the SmallColorControl swatch whose colour matches by ARGB, clicks
                // it, then presses the given button; the type is matched by name string.
                Action<Color, string> choose = (color, button) => Ui.Answer(f =>
                {
                    Control swatch = Ui.All<Control>(f).First(c => c.GetType().Name == "SmallColorControl" && Ui.Get<Color>(c, "internalcolor").ToArgb() == color.ToArgb());
                    Ui.Call(swatch, "OnClick", EventArgs.Empty);
                    Ui.Press(f, button);
                });
                choose(Color.Blue, "OK");
                Ui.Click(fm, "tlBtnColor");
                // Navy is picked and then cancelled, so the drawing colour must remain blue.
                choose(Color.Navy, "Cancel");
                Ui.Click(fm, "tlBtnColor");
                Ui.Click(fm, "tlBtnFrameRect");
                Ui.Drag(fm.CanvasMainView, 10, 10, 100, 100);

                int blueArgb = Color.Blue.ToArgb();
                // (50,10) lies on the top edge of the frame rectangle dragged from (10,10) to
                // (100,100), so it shows the stroke colour.
                Assert.Equal(blueArgb, Ui.Pixel(50, 10).ToArgb());
                ImageList images = Ui.Get<ImageList>(fm, "GE_imageList");
                // The icons of both the colour and the text buttons must take the chosen colour,
                // sampled at (12,20) in each icon image.
                foreach (string button in new[] { "tlBtnColor", "tlBtnText" })
                    using (Bitmap icon = (Bitmap)images.Images[Ui.Get<ToolBarButton>(fm, button).ImageIndex])
                        Assert.Equal(blueArgb, icon.GetPixel(12, 20).ToArgb());
            });
        }

        [Fact]
        public void FontChosenInTheDialogShowsInTheStatusBarAndWritesTheNextText()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                Action<string, string> choose = (size, button) => Ui.Answer(f =>
                {
                    FontDialog dlg = Ui.Get<FontDialog>(f, "owner");
                    Ui.Get<ListBox>(dlg, "fontListBox").SelectedItem = "WenQuanYi Micro Hei";
                    Ui.Get<TextBox>(dlg, "fontsizeTextBox").Text = size;
                    Ui.Press(f, button);
                });
                choose("20", "OK");
                Ui.Click(fm, "tlBtnFont");
                // The 40-point choice is cancelled, so the panel keeps the font name and size 20
                // joined by " -- ".
                choose("40", "Cancel");
                Ui.Click(fm, "tlBtnFont");
                Assert.Equal("WenQuanYi Micro Hei -- 20", Ui.Get<StatusBarPanel>(fm, "sbPanelFont").Text);

                Ui.Click(fm, "tlBtnText");
                Ui.Drag(fm.CanvasMainView, 50, 50, 250, 120);
                // Typing into the in-place TextBox and then switching to the line tool commits the
                // text as the first shape in GraList.
                fm.CanvasMainView.Controls.OfType<TextBox>().Single().Text = "说明";
                Ui.Click(fm, "tlBtnLine");
                Elements.TextGra text = (Elements.TextGra)Canvas.Instance.GraList[0];
                Assert.Equal("WenQuanYi Micro Hei", text.FontData.Name);
                Assert.Equal(20f, text.FontData.Size);
            });
        }

        [Fact]
        public void ToolbarChoiceIsKeptAfterARestart()
        {
            // The path is built from the base directory rather than the current one, and finally
            // removes the file whatever the outcome.
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GraEditor.cfg");
            try
            {
                Ui.Run(() =>
                {
                    frmMain fm = Ui.Start();
                    // This menu item hides the drawing toolbar and clears its own check mark.
                    Ui.Menu(fm, "显示绘图工具栏");
                    Assert.False(Ui.Get<ToolBar>(fm, "GE_toolBar").Visible);
                    Assert.False(Ui.Get<ToolStripMenuItem>(fm, "hideDrawMenuItem").Checked);
                    fm.Dispose();

                    fm = Ui.Start();
                    // DoEvents lets the new form process pending messages before visibility is
                    // read.
                    Application.DoEvents();
                    Assert.False(Ui.Get<ToolBar>(fm, "GE_toolBar").Visible);
                    // After the restart the saved state returns: drawing toolbar hidden, file
                    // toolbar shown, and the menu checks matching.
                    Assert.True(Ui.Get<ToolBar>(fm, "GE_toolBar1").Visible);
                    Assert.False(Ui.Get<ToolStripMenuItem>(fm, "hideDrawMenuItem").Checked);
                    Assert.True(Ui.Get<ToolStripMenuItem>(fm, "hideMainMenuItem").Checked);
                    // Toggling both items swaps the toolbars back, and this state also survives
                    // the next restart.
                    Ui.Menu(fm, "显示绘图工具栏");
                    Ui.Menu(fm, "显示文件工具栏");
                    fm.Dispose();

                    fm = Ui.Start();
                    Assert.True(Ui.Get<ToolBar>(fm, "GE_toolBar").Visible);
                    Assert.False(Ui.Get<ToolBar>(fm, "GE_toolBar1").Visible);
                });
            }
            finally
            {
                File.Delete(config);
            }
        }
    }
}
