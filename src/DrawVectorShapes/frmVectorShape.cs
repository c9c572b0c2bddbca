/*
 * A crop dialog. CutImage is drawn scaled to fit above a 40-pixel strip of controls. The frame
 * cutRect is kept in picture pixels and scaled only for painting. Mouse events turn window points
 * into picture points and reshape the frame. OK clones the framed pixels into CompleteCutImage.
 * The ratio list is handed to frmCutSize by reference and passed on through EventSaveCutSize after
 * an edit. CutImage must be set before the dialog becomes visible.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DrawVectorShapes
{
    /// <summary>
    /// The crop dialog: shows CutImage fitted into the window, the user drags a crop frame held to
    /// the chosen ratio, and OK cuts the framed part out in picture pixels.
    /// </summary>
    public class frmVectorShape : Form
    {
        /// <summary>
        /// Subscribers receive the ratio list after it has been confirmed in the ratio dialog.
        /// </summary>
        public delegate void EventSaveCutSizeHandler(EventSaveCutSize e);

        public event EventSaveCutSizeHandler EventSaveCutSize;

        private Bitmap cutImage;
        private Bitmap completeCutImage;
        /// <summary>
        /// Keys are ratio names such as "4:3" and values are Size. The combo box lists them after
        /// its free-ratio entry, so combo index i is list index i - 1.
        /// </summary>
        private SortedList sizelist = new SortedList();

        // The frame and the drag start, in picture pixels.
        private Rectangle cutRect;
        private Point ptStart;
        private bool isDrawing;

        private ComboBox cmbSize;
        private Button btnSetSize;
        private Button btnOK;
        private Button btnCancel;

        public frmVectorShape()
        {
            InitializeComponent();
        }

        public Bitmap CutImage
        {
            get { return cutImage; }
            set { cutImage = value; }
        }

        public Bitmap CompleteCutImage
        {
            get { return completeCutImage; }
        }

        public SortedList Sizelist
        {
            get { return sizelist; }
            // A null list is replaced by an empty one, so later Keys, Clone and GetByIndex calls
            // always have a list.
            set { sizelist = value ?? new SortedList(); }
        }

        /// <summary>
        /// Each showing starts with the whole picture framed and the current ratio list.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible) return;
            cutRect = new Rectangle(Point.Empty, cutImage.Size);
            UpdateSizeList();
        }

        private void UpdateSizeList()
        {
            cmbSize.Items.Clear();
            cmbSize.Items.Add("任意比例");
            foreach (object key in sizelist.Keys)
                cmbSize.Items.Add(key);
            // Index 0 is the free-ratio entry, so each refresh drops back to no fixed ratio.
            cmbSize.SelectedIndex = 0;
        }

        private Rectangle ImageArea
        {
            // The bottom 40 pixels of the client area hold the controls and are left out of the
            // picture area.
            get { return new Rectangle(0, 0, ClientSize.Width, ClientSize.Height - 40); }
        }

        private float ImageScale
        {
            // The smaller fit keeps the aspect ratio. In the 600x505 area, a 1200x1010 picture
            // gives min(0.5, 0.5) = 0.5. A 300x100 picture gives min(2, 5.05) = 2, so small
            // pictures are enlarged.
            get { return Math.Min((float)ImageArea.Width / cutImage.Width, (float)ImageArea.Height / cutImage.Height); }
        }

        private Point ConvertToImagePt(Point pt)
        {
            int x = (int)(pt.X / ImageScale);
            int y = (int)(pt.Y / ImageScale);
            // The results are clamped to 0..Width and 0..Height. For example, at scale 0.5 a mouse
            // x of 650 gives 1300, clamped to 1200 for a 1200-wide picture. This keeps every frame
            // built from these points inside the bitmap.
            return new Point(Math.Max(0, Math.Min(x, cutImage.Width)), Math.Max(0, Math.Min(y, cutImage.Height)));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Presses over the control strip are ignored. A press beside a narrower fitted picture
            // is clamped to its edge.
            if (e.Button != MouseButtons.Left || !ImageArea.Contains(e.Location)) return;
            isDrawing = true;
            ptStart = ConvertToImagePt(e.Location);
            cutRect = new Rectangle(ptStart, Size.Empty);
            Invalidate();
        }

        /// <summary>
        /// With a ratio chosen, the frame is the largest one of that ratio inside the dragged
        /// rectangle, growing from the start point toward the mouse.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!isDrawing) return;
            Point ptEnd = ConvertToImagePt(e.Location);
            int w = Math.Abs(ptEnd.X - ptStart.X);
            int h = Math.Abs(ptEnd.Y - ptStart.Y);
            if (cmbSize.SelectedIndex > 0)
            {
                Size ratio = (Size)sizelist.GetByIndex(cmbSize.SelectedIndex - 1);
                // The longer side is cut to the ratio, with integer division truncating. For 4:3
                // and a 100x90 drag, 300 is not more than 360, so h = 100*3/4 = 75. For 200x90,
                // 600 > 360, so w = 90*4/3 = 120.
                if (w * ratio.Height > h * ratio.Width)
                    w = h * ratio.Width / ratio.Height;
                else
                    h = w * ratio.Height / ratio.Width;
            }
            // When the mouse is left of or above the start, the frame is placed so that it ends at
            // ptStart. For example, start x 300 and w 75 give x 225, so the frame always grows
            // from the start toward the mouse.
            int x = ptEnd.X < ptStart.X ? ptStart.X - w : ptStart.X;
            int y = ptEnd.Y < ptStart.Y ? ptStart.Y - h : ptStart.Y;
            cutRect = new Rectangle(x, y, w, h);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            isDrawing = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (cutImage == null) return;
            float scale = ImageScale;
            e.Graphics.DrawImage(cutImage, 0, 0, cutImage.Width * scale, cutImage.Height * scale);
            using (Pen p = new Pen(Color.Red, 2.0F))
            {
                p.DashStyle = DashStyle.Dash;
                // The frame is scaled back to window pixels only here, so it follows window
                // resizes with ResizeRedraw set.
                e.Graphics.DrawRectangle(p, cutRect.X * scale, cutRect.Y * scale, cutRect.Width * scale, cutRect.Height * scale);
            }
        }

        private void btnSetSize_Click(object sender, EventArgs e)
        {
            frmCutSize fm = new frmCutSize();
            fm.Sizelist = sizelist;
            // Cancel leaves the list as it was. On OK, frmCutSize has refilled this same list
            // object, so only the combo box is rebuilt, which also resets the choice to the free
            // ratio.
            if (fm.ShowDialog(this) != DialogResult.OK) return;
            UpdateSizeList();
            if (EventSaveCutSize != null)
            {
                EventSaveCutSize ev = new EventSaveCutSize();
                ev.Sizelist = sizelist;
                EventSaveCutSize(ev);
            }
        }

        /// <summary>
        /// A frame with no area keeps the whole picture.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Rectangle rect = cutRect;
            if (rect.Width < 1 || rect.Height < 1)
                rect = new Rectangle(Point.Empty, cutImage.Size);
            // cutRect is either the whole picture or built from clamped points, so it lies inside
            // the bitmap. The clone keeps the source pixel format.
            completeCutImage = cutImage.Clone(rect, cutImage.PixelFormat);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.cmbSize = new ComboBox();
            this.btnSetSize = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();

            Label labelSize = new Label();
            labelSize.Text = "裁剪比例";
            labelSize.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelSize.Location = new Point(12, 513);
            labelSize.AutoSize = true;
            this.cmbSize.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmbSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSize.Location = new Point(75, 510);
            this.cmbSize.Name = "cmbSize";
            this.btnSetSize.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSetSize.Text = "设置比例";
            this.btnSetSize.Location = new Point(205, 509);
            this.btnSetSize.Click += new EventHandler(btnSetSize_Click);

            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Text = "确定";
            this.btnOK.Location = new Point(432, 509);
            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Text = "取消";
            this.btnCancel.Location = new Point(513, 509);
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(600, 545);
            this.Controls.AddRange(new Control[] { labelSize, this.cmbSize, this.btnSetSize, this.btnOK, this.btnCancel });
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "裁剪";
        }
    }
}
