/*
 * Edits a SortedList of crop ratios on a copy. The Sizelist setter keeps the caller's list and
 * clones it into editList. Add and Remove change only the copy and refill the list box. OK empties
 * the caller's list and refills it from the copy, while Cancel closes with that list untouched.
 * Sizelist must be set before OK is pressed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace DrawVectorShapes
{
    /// <summary>
    /// Edits the crop ratios: keys such as "4:3", values the Size 4x3. The edits reach the list
    /// only on OK.
    /// </summary>
    public class frmCutSize : Form
    {
        private SortedList sizelist;
        /// <summary>
        /// Starts empty and is replaced by a shallow clone each time Sizelist is set.
        /// </summary>
        private SortedList editList = new SortedList();

        private ListBox listSize;
        private NumericUpDown numericUpDownW;
        private NumericUpDown numericUpDownH;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnOK;
        private Button btnCancel;

        public frmCutSize()
        {
            InitializeComponent();
        }

        public SortedList Sizelist
        {
            get { return sizelist; }
            set
            {
                sizelist = value;
                editList = (SortedList)value.Clone();
                UpdateListSize();
            }
        }

        private void UpdateListSize()
        {
            listSize.Items.Clear();
            foreach (object key in editList.Keys)
                listSize.Items.Add(key);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Size size = new Size((int)numericUpDownW.Value, (int)numericUpDownH.Value);
            // The key comes from the numbers, so 4 and 3 give "4:3". Adding the same pair again
            // overwrites that entry instead of adding a second one. Keys sort as strings, so
            // "16:9" precedes "4:3".
            editList[size.Width + ":" + size.Height] = size;
            UpdateListSize();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (listSize.SelectedItem == null) return;
            editList.Remove(listSize.SelectedItem);
            UpdateListSize();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The caller's list object is refilled in place, so every holder of that reference
            // sees the new entries.
            sizelist.Clear();
            foreach (DictionaryEntry entry in editList)
                sizelist.Add(entry.Key, entry.Value);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.listSize = new ListBox();
            this.numericUpDownW = new NumericUpDown();
            this.numericUpDownH = new NumericUpDown();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();

            this.listSize.Location = new Point(12, 12);
            this.listSize.Name = "listSize";
            this.listSize.Size = new Size(120, 160);

            Label labelW = new Label();
            labelW.Text = "宽";
            labelW.Location = new Point(145, 15);
            labelW.AutoSize = true;
            this.numericUpDownW.Location = new Point(170, 12);
            this.numericUpDownW.Name = "numericUpDownW";
            this.numericUpDownW.Size = new Size(70, 21);
            this.numericUpDownW.Minimum = 1;
            this.numericUpDownW.Maximum = 10000;

            Label labelH = new Label();
            labelH.Text = "高";
            labelH.Location = new Point(145, 45);
            labelH.AutoSize = true;
            this.numericUpDownH.Location = new Point(170, 42);
            this.numericUpDownH.Name = "numericUpDownH";
            this.numericUpDownH.Size = new Size(70, 21);
            this.numericUpDownH.Minimum = 1;
            this.numericUpDownH.Maximum = 10000;

            this.btnAdd.Text = "添加";
            this.btnAdd.Location = new Point(165, 75);
            this.btnAdd.Click += new EventHandler(btnAdd_Click);
            this.btnRemove.Text = "删除";
            this.btnRemove.Location = new Point(165, 105);
            this.btnRemove.Click += new EventHandler(btnRemove_Click);

            this.btnOK.Text = "确定";
            this.btnOK.Location = new Point(84, 185);
            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.btnCancel.Text = "取消";
            this.btnCancel.Location = new Point(165, 185);
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(255, 220);
            this.Controls.AddRange(new Control[] { this.listSize, labelW, this.numericUpDownW, labelH, this.numericUpDownH, this.btnAdd, this.btnRemove, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "设置裁剪比例";
        }
    }
}
