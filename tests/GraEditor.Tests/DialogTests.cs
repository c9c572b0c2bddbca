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
                        Assert.Equal("产品", Ui.All<TextBox>(f).Single().Text);
                        Ui.Press(f, "取消");
                    });
                    Assert.False(fm.tlbtnSaveExplain_Click());
                    Assert.False(Directory.Exists("Explain"));

                    Ui.Answer(f => Ui.Press(f, "确定"));
                    Assert.True(fm.tlbtnSaveExplain_Click());
                    Assert.True(File.Exists(Path.Combine("Explain", "pic_产品.Explain.png")));
                });
            }
        }

        [Fact]
        public void ToolbarChoiceIsKeptAfterARestart()
        {
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GraEditor.cfg");
            try
            {
                Ui.Run(() =>
                {
                    frmMain fm = Ui.Start();
                    Ui.Menu(fm, "显示绘图工具栏");
                    Assert.False(Ui.Get<ToolBar>(fm, "GE_toolBar").Visible);
                    Assert.False(Ui.Get<ToolStripMenuItem>(fm, "hideDrawMenuItem").Checked);
                    fm.Dispose();

                    fm = Ui.Start();
                    Application.DoEvents();
                    Assert.False(Ui.Get<ToolBar>(fm, "GE_toolBar").Visible);
                    Assert.True(Ui.Get<ToolBar>(fm, "GE_toolBar1").Visible);
                    Assert.False(Ui.Get<ToolStripMenuItem>(fm, "hideDrawMenuItem").Checked);
                    Assert.True(Ui.Get<ToolStripMenuItem>(fm, "hideMainMenuItem").Checked);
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
