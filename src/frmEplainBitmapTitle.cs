/*
 * Asks a file name for a picture. The constructor shows the source file name and the target path
 * on two lines and prefills the name box with productName. BitmapFileName returns whatever text
 * the box holds when the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GraEditor
{
    /// <summary>
    /// Asks the name of the explain picture and shows where it is saved.
    /// </summary>
    public class frmEplainBitmapTitle : Form
    {
        private TextBox txtFileName;
        private Button btnOK;
        private Button btnCancel;

        public frmEplainBitmapTitle(string path, string sourceFileName, string productName)
        {
            InitializeComponent();
            // Added after InitializeComponent, in the space above the name row at y 55.
            Label labelPath = new Label();
            labelPath.Text = "原图: " + sourceFileName + "\r\n保存到: " + path;
            labelPath.Location = new Point(12, 12);
            labelPath.Size = new Size(360, 36);
            this.Controls.Add(labelPath);
            txtFileName.Text = productName;
        }

        public string BitmapFileName
        {
            get { return txtFileName.Text; }
        }

        private void InitializeComponent()
        {
            this.txtFileName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();

            Label labelName = new Label();
            labelName.Text = "说明图片名称";
            labelName.Location = new Point(12, 58);
            labelName.AutoSize = true;
            this.txtFileName.Location = new Point(100, 55);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new Size(272, 21);

            this.btnOK.Text = "确定";
            this.btnOK.Location = new Point(216, 90);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnCancel.Text = "取消";
            this.btnCancel.Location = new Point(297, 90);
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 125);
            this.Controls.AddRange(new Control[] { labelName, this.txtFileName, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "保存说明图片";
        }
    }
}
