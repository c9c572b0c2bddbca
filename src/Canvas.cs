using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using GraEditor.DrawTools;
using GraEditor.Elements;

namespace GraEditor
{
    /// <summary>
    /// The picture being edited: background colour, background picture and the elements drawn on
    /// it, in canvas points.
    /// </summary>
    public class Canvas
    {
        private static Canvas instance;

        private ArrayList graList;

        private Size size;

        private Color backColor;

        private Image currentBgImage;

        // The picture file that OpenFile read, kept open until Close.
        private Image fileImage;

        private string name = "";

        private bool isModified;

        private bool isSavedOnce;

        private MainView mainView;

        private EventHandler OnModifiedEventHandler;

        protected Canvas()
        {
            graList = new ArrayList();
        }

        public static Canvas Instance
        {
            get
            {
                if (instance == null)
                    instance = new Canvas();
                return instance;
            }
        }

        public event EventHandler Modified
        {
            add { OnModifiedEventHandler += value; }
            remove { OnModifiedEventHandler -= value; }
        }

        public void OnModified()
        {
            if (OnModifiedEventHandler != null)
                OnModifiedEventHandler(this, EventArgs.Empty);
        }

        public ArrayList GraList
        {
            get { return graList; }
        }

        public MainView MainView
        {
            get { return mainView; }
            set { mainView = value; }
        }

        public Size Size
        {
            get { return size; }
            set { size = value; }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        public Image CurrentBgImage
        {
            get { return currentBgImage; }
            set { currentBgImage = value; }
        }

        /// <summary>
        /// The file path of the picture; empty for a new one.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnModified();
            }
        }

        /// <summary>
        /// Raises Modified on every set, so the undo button follows each added element.
        /// </summary>
        public bool IsModified
        {
            get { return isModified; }
            set
            {
                isModified = value;
                OnModified();
            }
        }

        public bool IsSavedOnce
        {
            get { return isSavedOnce; }
        }

        /// <summary>
        /// Starts a new, unnamed picture.
        /// </summary>
        public void Init(Image bgImage, Size size, Color backColor)
        {
            name = "";
            isSavedOnce = false;
            currentBgImage = bgImage;
            this.size = size;
            this.backColor = backColor;
            ReloadCanvas();
        }

        /// <summary>
        /// Drops every element and starts again on the background picture, at its size.
        /// </summary>
        public void ReloadCanvas()
        {
            if (currentBgImage != null)
                size = currentBgImage.Size;
            graList.Clear();
            GraEditStackMgr.Instance.Clear();
            SelectDrawTool.Instance.ReSet();
            IsModified = false;
            Update();
        }

        public void AddGra(GraElement gra)
        {
            graList.Add(gra);
            GraEditStackMgr.Instance.Clear();
            IsModified = true;
            Update();
        }

        public void Update()
        {
            if (mainView != null)
                mainView.UpdateView();
        }

        /// <summary>
        /// Background colour, background picture and elements, in canvas points.
        /// </summary>
        public void Draw(Graphics g)
        {
            g.Clear(backColor);
            if (currentBgImage != null)
                g.DrawImage(currentBgImage, 0, 0, currentBgImage.Width, currentBgImage.Height);
            foreach (GraElement gra in graList)
                gra.Draw(g);
        }

        public Bitmap GetNewBitmap()
        {
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Draw(g);
            }
            return bitmap;
        }

        public bool Open()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "位图文件(*.bmp;*.jpg;*.gif;*.png)|*.bmp;*.jpg;*.gif;*.png|All files (*.*)|*.*";
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() != DialogResult.OK)
                return false;
            try
            {
                OpenFile(dlg.FileName, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("载入图像出错 - " + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The picture becomes the background, at its own size, with no elements; the canvas draws
        /// on its own copy.
        /// </summary>
        public void OpenFile(string path, bool isSavedOnce)
        {
            Close();
            fileImage = Image.FromFile(path);
            Init(new Bitmap(fileImage), fileImage.Size, backColor);
            this.isSavedOnce = isSavedOnce;
            Name = path;
        }

        /// <summary>
        /// Releases the picture file that OpenFile read, so it can be saved over.
        /// </summary>
        public void Close()
        {
            if (fileImage == null) return;
            fileImage.Dispose();
            fileImage = null;
        }

        public void Save()
        {
            Close();
            ImageFormat format = ImageFormat.Bmp;
            string ext = Path.GetExtension(name).ToLower();
            if (ext == ".jpg")
                format = ImageFormat.Jpeg;
            else if (ext == ".gif")
                format = ImageFormat.Gif;
            else if (ext == ".png")
                format = ImageFormat.Png;

            using (Bitmap bitmap = GetNewBitmap())
            {
                bitmap.Save(name, format);
            }
            isSavedOnce = true;
            IsModified = false;
        }
    }
}
