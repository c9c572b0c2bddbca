/*
 * Drives frmMain's crop-ratio and crop-frame dialogs and checks what reaches the host form: its
 * Sizelist, the EventSaveCutSize payload, and the Canvas singleton's size, shapes and pixels. Each
 * test gives the dialog's handling as a lambda before the menu or toolbar call that opens the
 * dialog, so that order of calls is needed. Ratios are kept as string keys such as "4:3" mapped to
 * a Size.
 */
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DrawVectorShapes;
using GraEditor.Elements;
using Xunit;

namespace GraEditor.Tests
{
    public class CropTests
    {
        /// <summary>
        /// Takes the first two NumericUpDown controls in the form's control order as width then
        /// height, so width 4 and height 3 yield the key "4:3" checked below.
        /// </summary>
        private static void AddRatio(Form f, int width, int height)
        {
            NumericUpDown[] sizes = Ui.All<NumericUpDown>(f).ToArray();
            sizes[0].Value = width;
            sizes[1].Value = height;
            Ui.Press(f, "添加");
        }

        [Fact]
        public void RatiosAreAddedAndRemovedOnOkOnlyAndReachTheHost()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start();
                SortedList received = null;
                fm.EventSaveCutSize += e => received = e.Sizelist;
                Ui.Answer(f =>
                {
                    AddRatio(f, 9, 9);
                    Ui.Press(f, "取消");
                });
                Ui.Menu(fm, "设置裁剪比例");
                // An add followed by "取消" must leave Sizelist empty and raise no EventSaveCutSize,
                // so received stays null.
                Assert.Empty(fm.Sizelist);
                Assert.Null(received);

                Ui.Answer(f =>
                {
                    AddRatio(f, 4, 3);
                    AddRatio(f, 1, 1);
                    AddRatio(f, 2, 1);
                    Ui.All<ListBox>(f).Single().SelectedItem = "2:1";
                    Ui.Press(f, "删除");
                    Ui.Press(f, "确定");
                });
                Ui.Menu(fm, "设置裁剪比例");
                // A SortedList orders its string keys, so "1:1" comes before "4:3", and the
                // deleted "2:1" is absent.
                Assert.Equal(new object[] { "1:1", "4:3" }, fm.Sizelist.Keys.Cast<object>());
                Assert.Equal(new Size(4, 3), fm.Sizelist["4:3"]);
                // Assert.Same requires the event to pass the very list object frmMain holds.
                Assert.Same(fm.Sizelist, received);
            });
        }

        [Fact]
        public void CropFrameKeepsTheRatioAndOkMakesTheFramedPartThePicture()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start100();
                Canvas.Instance.AddGra(new RectGra(Pens.Red, Brushes.Red, GraDrawMode.Fill, new Rectangle(0, 0, 100, 100)));
                // Exactly one 2:1 ratio is set, so the combo box offers only that entry.
                fm.Sizelist = new SortedList { { "2:1", new Size(2, 1) } };
                Ui.Answer(f => Ui.Press(f, "取消"));
                Ui.Menu(fm, "裁剪框");
                // Cancelling keeps the 600x600 canvas and its single rectangle.
                Assert.Equal(new Size(600, 600), Canvas.Instance.Size);
                Assert.Single(Canvas.Instance.GraList);

                Ui.Answer(f =>
                {
                    Ui.All<ComboBox>(f).Single().SelectedItem = "2:1";
                    Ui.Drag(f, 0, 0, 300, 300, 400, 100);
                    Ui.Press(f, "确定");
                });
                Ui.Click(fm, "tlbtnCutFrame");
                Size size = Canvas.Instance.Size;
                // The frame must keep the 2:1 ratio, with one pixel of slack for rounding; the
                // height may lie anywhere from 100 to 130.
                Assert.InRange(size.Width, 2 * size.Height - 1, 2 * size.Height + 1);
                Assert.InRange(size.Height, 100, 130);
                // After "确定" the shapes are merged into the picture, so GraList is empty. The red
                // square survives as pixels at (50,50), while (150,50) lies outside the original
                // 100x100 square and is white.
                Assert.Empty(Canvas.Instance.GraList);
                Assert.Equal(Color.Red.ToArgb(), Ui.Pixel(50, 50).ToArgb());
                Assert.Equal(Color.White.ToArgb(), Ui.Pixel(150, 50).ToArgb());
                Assert.True(Canvas.Instance.IsModified);
            });
        }

        [Fact]
        public void RatiosChangedInsideTheCropDialogReachTheHost()
        {
            Ui.Run(() =>
            {
                frmMain fm = Ui.Start();
                SortedList received = null;
                fm.EventSaveCutSize += e => received = e.Sizelist;
                Ui.Answer(f =>
                {
                    // The inner lambda handles the ratio dialog reached through the crop dialog's
                    // "设置比例" button, and adds 16:9 there.
                    Ui.Answer(g =>
                    {
                        AddRatio(g, 16, 9);
                        Ui.Press(g, "确定");
                    });
                    Ui.Press(f, "设置比例");
                    Assert.Contains("16:9", Ui.All<ComboBox>(f).Single().Items.Cast<object>());
                    Ui.Press(f, "取消");
                });
                Ui.Menu(fm, "裁剪框");
                // The crop dialog itself is cancelled, yet the ratios saved in the inner dialog
                // have already reached the host through the event.
                Assert.Equal(new object[] { "16:9" }, received.Keys.Cast<object>());
            });
        }
    }
}
