/*
 * A fixed dialog that asks a canvas size and background colour. The number boxes hold width and
 * height within 1..10000, and the colour lives in the colour button's own BackColor. OK and Cancel
 * close the dialog with their DialogResult. It opens at 600x600 white, and callers read both
 * properties after it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GraEditor
{
    /// <summary>
    /// Asks the canvas width, height and background colour.
    /// </summary>
    public class NewCanvasCfg : Form
    {
        private NumericUpDown numericUpDownW;
        private NumericUpDown numericUpDownH;
        private Button btnColor;
        private Button btnOK;
        private Button btnCancel;

        public NewCanvasCfg()
        {
            InitializeComponent();
            CanvasSize = new Size(600, 600);
            CanvasBackColor = Color.White;
        }

        public Size CanvasSize
        {
            get { return new Size((int)numericUpDownW.Value, (int)numericUpDownH.Value); }
            set
            {
                // Setting a value outside 1..10000 makes NumericUpDown throw, so sizes set here
                // must lie in that range.
                numericUpDownW.Value = value.Width;
                numericUpDownH.Value = value.Height;
            }
        }

        public Color CanvasBackColor
        {
            get { return btnColor.BackColor; }
            set { btnColor.BackColor = value; }
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            dlg.Color = CanvasBackColor;
            // The canvas colour changes only on OK in the colour dialog.
            if (dlg.ShowDialog() == DialogResult.OK)
                CanvasBackColor = dlg.Color;
        }

        private void InitializeComponent()
        {
            this.numericUpDownW = new NumericUpDown();
            this.numericUpDownH = new NumericUpDown();
            this.btnColor = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();

            Label labelW = new Label();
            labelW.Text = "宽度";
            labelW.Location = new Point(12, 15);
            labelW.AutoSize = true;
            this.numericUpDownW.Location = new Point(90, 12);
            this.numericUpDownW.Name = "numericUpDownW";
            this.numericUpDownW.Minimum = 1;
            this.numericUpDownW.Maximum = 10000;

            Label labelH = new Label();
            labelH.Text = "高度";
            labelH.Location = new Point(12, 45);
            labelH.AutoSize = true;
            this.numericUpDownH.Location = new Point(90, 42);
            this.numericUpDownH.Name = "numericUpDownH";
            this.numericUpDownH.Minimum = 1;
            this.numericUpDownH.Maximum = 10000;

            Label labelColor = new Label();
            labelColor.Text = "背景颜色";
            labelColor.Location = new Point(12, 75);
            labelColor.AutoSize = true;
            this.btnColor.Location = new Point(90, 70);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new Size(120, 23);
            this.btnColor.Click += new EventHandler(btnColor_Click);

            this.btnOK.Text = "确定";
            this.btnOK.Location = new Point(54, 110);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnCancel.Text = "取消";
            this.btnCancel.Location = new Point(135, 110);
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(230, 145);
            this.Controls.AddRange(new Control[] { labelW, this.numericUpDownW, labelH, this.numericUpDownH, labelColor, this.btnColor, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
