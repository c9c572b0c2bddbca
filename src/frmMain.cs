/*
 * Runs a bitmap drawing editor window: two toolbars, a status bar and a panel that hosts a
 * MainView on which the singleton Canvas draws. The constructor wires the shared singletons
 * (Canvas, DrawEnvMgr, GraDrawToolMgr, SelectDrawTool, TextDrawTool, GraEditStackMgr) to toolbar
 * buttons, context menu items and mouse and key events. Toolbar clicks are routed by button
 * identity to small handlers, most of which switch the active drawing tool. Zoom handlers rescale
 * the view matrix, then SetFontSize rescales the font and, unless the user picked a width, the pen
 * width, and setMainViewLocation recenters the view. New, open, save and the "explain" save run
 * through Canvas.Instance with dialogs, and the explain save raises EplainBitmapSaved with the
 * saved image and its path. Form-level flags (isZoomResume, isAutoPenWidth, isMptStart,
 * selectedPenWidthMenuItem) carry state between these handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GraEditor.DrawTools;

namespace GraEditor
{
    /// <summary>
    /// Main editor form; besides its own UI it exposes the explain-image paths, the crop size list
    /// and two events so a hosting form can drive it and receive results.
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// Signature of EplainBitmapSaved subscribers; it takes the EventExplainSaved payload
        /// directly rather than a sender and EventArgs pair.
        /// </summary>
        public delegate void EventExplainSavedHandler(EventExplainSaved e);
        /// <summary>
        /// Payload filled by tlbtnSaveExplain_Click after an explain image is written: a freshly
        /// rendered bitmap, the file name and the full path.
        /// </summary>
        public class EventExplainSaved : EventArgs
        {
            private Bitmap explainBitmap = null;
            private string fileName = "";
            private string filePath = "";

            public EventExplainSaved()
            { 
            }

            public Bitmap ExplainBitmap
            {
                get { return explainBitmap; }
                set { explainBitmap = value; }
            }

            public string FileName
            {
                get { return fileName; }
                set { fileName = value; }
            }

            public string FilePath
            {
                get { return filePath; }
                set { filePath = value; }
            }
        }

        /// <summary>
        /// Created in InitializeComponent and placed inside panelView; setMainViewLocation moves
        /// and sizes it, and its ViewMatrix holds the current zoom.
        /// </summary>
        MainView mainView;

        /// <summary>
        /// Signature for this form's EventSaveCutSize, which carries the DrawVectorShapes payload
        /// so both the crop dialog's event and the crop-size dialog's result can be passed on
        /// unchanged.
        /// </summary>
        public delegate void EventSaveCutSizeHandler(DrawVectorShapes.EventSaveCutSize e);

        /// <summary>
        /// One crop dialog instance reused for every crop; the Sizelist property reads and writes
        /// its list, and its EventSaveCutSize is re-raised by this form.
        /// </summary>
        private DrawVectorShapes.frmVectorShape frmCut = new DrawVectorShapes.frmVectorShape();

        /// <summary>
        /// Order matters: InitializeComponent creates every control used below, the toolbars must
        /// be handed to FGConfigFile before InitializationCmsCanvasMenuItem loads their visibility,
        /// and the Canvas needs its MainView before Init.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            // FGConfigFile needs both toolbar references before LoadToolbarVisible (called at the
            // end of InitializationCmsCanvasMenuItem) and SaveToolbarVisible (called by the hide
            // menu items) run.
            FGConfigFile.MainToolbar = GE_toolBar1;
            FGConfigFile.DrawToolbar = GE_toolBar;

            InitializationCmsCanvasMenuItem();

            // canvas
            Canvas cvs = Canvas.Instance;
            // The canvas draws through this view, so it is attached before the canvas is
            // initialized.
            cvs.MainView = mainView;
            // canvas_Modified refreshes the title bar and enables Undo when the canvas reports a
            // change.
            cvs.Modified += new EventHandler(canvas_Modified);

            InitPenWidthToolBarButton();
            // Starts with an empty 600x600 white canvas; the first argument is passed as null.
            cvs.Init(null, new Size(600, 600), Color.White);

            // 初始化绘图工具
            InitGraDrawTool();

            // 初始化字体控件
            UpdateFontPanel();

            // 初始化颜色按钮图片
            UpdateColorBtnImage(DrawEnvMgr.Instance.Color);

            // canvas事件
            GraDrawTool.ActiveStateChanged += new EventHandler(GraDrawTool_ActiveStateChanged);
            // Down, move and up together track a drag so the status bar can show the dragged width
            // and height.
            mainView.MouseDown += new MouseEventHandler(mainView_MouseDown);
            mainView.MouseMove += new MouseEventHandler(mainView_MouseMove);
            mainView.MouseUp += new MouseEventHandler(mainView_MouseUp);

            // 在展屏的第一次运行时，为了获得快捷键 需要调用下面的时间 在平台编辑的状态下不需要加上此代码
            mainView.PreviewKeyDown += new PreviewKeyDownEventHandler(mainView_PreviewKeyDown);

            // Shown syncs the two toolbar check items with the visibility that LoadToolbarVisible
            // applied, since both items start checked.
            this.Shown += new EventHandler(frmMain_Shown);
            mainView.SizeChanged += new EventHandler(mainView_SizeChanged);
            // Any resize of the host panel recenters the view horizontally.
            panelView.SizeChanged += new EventHandler(panelView_SizeChanged);
            panelView.MouseEnter += new EventHandler(panelView_MouseEnter);

            // The same context menu is also assigned to mainView in the designer, so
            // right-clicking the view or the margin around it shows it.
            this.panelView.ContextMenuStrip = this.cmsCanvasMenuItem;

            //初始化当前绘制状态
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Freehand);
            // SetActiveTool does not press the button here, so the Freehand button is pushed by
            // hand to match the active tool.
            tlBtnFreehand.Pushed = true;

            // The pen width can change outside the menu (SetFontSize), so the check mark is
            // recomputed each time the menu opens.
            this.muPenWidth.Popup += new EventHandler(muPenWidth_Popup);
            // Crop size results from the shared crop dialog are passed on to this form's
            // subscribers.
            this.frmCut.EventSaveCutSize += new DrawVectorShapes.frmVectorShape.EventSaveCutSizeHandler(frmCut_EventSaveCutSize);
        }

        /// <summary>
        /// Re-raises the crop dialog's event; with no subscriber the event is dropped.
        /// </summary>
        void frmCut_EventSaveCutSize(DrawVectorShapes.EventSaveCutSize e)
        {
            if (EventSaveCutSize != null)
            {
                EventSaveCutSize(e);
            }
        }

        #region change the status of muPenWidthMenuItem when mouse down
        /// <summary>
        /// Inverse of PenWidthMenu_Click: maps the current pen width back to a menu index and moves
        /// the check mark there.
        /// </summary>
        private void muPenWidth_Popup(object sender, EventArgs e)
        {
            selectedPenWidthMenuItem.Checked = false;
            int penWidth = DrawEnvMgr.Instance.PenWidth;
            // Widths 1 to 6 map to index width-1; wider pens map to width/2, so 12 gives index 6
            // and 30 gives 15, while 8 gives index 4.
            int index = penWidth > 6 ? penWidth / 2 : penWidth - 1;
            // Clamps into the 16 items, so width 0 (index -1) checks item 0 and width 40 (index
            // 20) checks item 15.
            index = Math.Max(0, Math.Min(index, muPenWidth.MenuItems.Count - 1));
            selectedPenWidthMenuItem = muPenWidth.MenuItems[index];
            selectedPenWidthMenuItem.Checked = true;
        }
        #endregion

        /// <summary>
        /// Lets the margin around the centered view show the same cursor as the view itself.
        /// </summary>
        private void panelView_MouseEnter(object sender, EventArgs e)
        {
            this.panelView.Cursor = this.mainView.Cursor;
        }

        private void panelView_SizeChanged(object sender, EventArgs e)
        {
            setMainViewLocation();
        }

        /// <summary>
        /// Only while the view is in fit-to-panel mode does a resize refit the canvas; after Zoom
        /// In or Zoom Out the user's zoom is kept.
        /// </summary>
        private void mainView_SizeChanged(object sender, EventArgs e)
        {
            if (isZoomResume)
            {
                this.tlBtnZoomResume_Click();
            }
        }

        /// <summary>
        /// Reads the real toolbar visibility after loading so the check marks match what is on
        /// screen.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            hideMainMenuItem.Checked = this.GE_toolBar1.Visible;
            this.hideDrawMenuItem.Checked = this.GE_toolBar.Visible;
        }

        public MainView CanvasMainView
        {
            get { return mainView; }
        }

        #region initialize
        /// <summary>
        /// Context menu items are created at field initialization and configured in
        /// InitializationCmsCanvasMenuItem; pasteMenuItem's Enabled state is driven by
        /// selectTool_StateChanged.
        /// </summary>
        private ToolStripMenuItem pasteMenuItem = new ToolStripMenuItem();
        private ToolStripMenuItem canvasPropertyMenuItem = new ToolStripMenuItem();
        private ToolStripMenuItem addCutSizeMenuItem = new ToolStripMenuItem();
        private ToolStripMenuItem hideMainMenuItem = new ToolStripMenuItem();
        private ToolStripMenuItem hideDrawMenuItem = new ToolStripMenuItem();
        private ToolStripMenuItem cutImageSizeMenuItem = new ToolStripMenuItem();

        /// <summary>
        /// Builds the canvas context menu in display order: paste, canvas properties, separator,
        /// the two toolbar toggles, separator, crop ratio and crop frame.
        /// </summary>
        private void InitializationCmsCanvasMenuItem()
        {
            this.pasteMenuItem.Name = "tlsbtnPaste";
            this.pasteMenuItem.Text = "粘贴";
            this.pasteMenuItem.Click += new EventHandler(toolStripMenuItemPaste_Click);
            this.cmsCanvasMenuItem.Items.Add(this.pasteMenuItem);

            this.canvasPropertyMenuItem.Name = "tlsbtnSetCanvasProperty";
            this.canvasPropertyMenuItem.Text = "设置画布属性";
            this.canvasPropertyMenuItem.Click += new EventHandler(toolStripMenuItemSetCanvasProperty_Click);
            this.cmsCanvasMenuItem.Items.Add(this.canvasPropertyMenuItem);

            this.cmsCanvasMenuItem.Items.Add(new ToolStripSeparator());

            this.hideMainMenuItem.Name = "tlshideMainMenuItem";
            this.hideMainMenuItem.Text = "显示文件工具栏";
            this.hideMainMenuItem.Click += new EventHandler(hideMainMenuItem_Click);
            // Both toolbar items start checked; frmMain_Shown corrects them after the saved
            // visibility has been applied.
            this.hideMainMenuItem.Checked = true;
            this.cmsCanvasMenuItem.Items.Add(this.hideMainMenuItem);

            this.hideDrawMenuItem.Name = "tlshideDrawMenuItem";
            this.hideDrawMenuItem.Text = "显示绘图工具栏";
            this.hideDrawMenuItem.Click += new EventHandler(hideDrawMenuItem_Click);
            this.hideDrawMenuItem.Checked = true;
            this.cmsCanvasMenuItem.Items.Add(this.hideDrawMenuItem);

            this.cmsCanvasMenuItem.Items.Add(new ToolStripSeparator());

            this.addCutSizeMenuItem.Name = "tlsbtnaddCutSizeMenuItem";
            this.addCutSizeMenuItem.Text = "设置裁剪比例";
            this.addCutSizeMenuItem.Click += new EventHandler(tlsbtnAddCutSizeMenuItem_Click);
            this.cmsCanvasMenuItem.Items.Add(addCutSizeMenuItem);

            this.cutImageSizeMenuItem.Name = "tlsCutImageSizeMenuItem";
            this.cutImageSizeMenuItem.Text = "裁剪框";
            this.cutImageSizeMenuItem.Click += new EventHandler(cutImageSizeMenuItem_Click);
            this.cmsCanvasMenuItem.Items.Add(cutImageSizeMenuItem);

            // Applies saved toolbar visibility; this relies on FGConfigFile.MainToolbar and
            // DrawToolbar having been set in the constructor.
            FGConfigFile.LoadToolbarVisible();
        }

        //裁剪比例列表
        public System.Collections.SortedList Sizelist
        {
            // Pass-through to the shared crop dialog, so the same list is seen by the crop dialog
            // and by tlsbtnAddCutSizeMenuItem_Click.
            get
            {
                return frmCut.Sizelist;
            }
            set
            {
                frmCut.Sizelist = value;
            }
        }

        /// <summary>
        /// Hands the crop dialog a rendered snapshot of the canvas; on OK the cropped result
        /// becomes the new background and the canvas is reloaded and marked modified. It ignores
        /// its arguments, which lets tlbtnCutFrame_Click call it with nulls.
        /// </summary>
        private void cutImageSizeMenuItem_Click(object sender, EventArgs e)
        {
            this.frmCut.CutImage = Canvas.Instance.GetNewBitmap();
            if (this.frmCut.ShowDialog() == DialogResult.OK)
            {
                // The result is copied into a new Bitmap before the dialog's image is disposed, so
                // the canvas keeps its own copy.
                Canvas.Instance.CurrentBgImage = new Bitmap(this.frmCut.CompleteCutImage);
                this.frmCut.CompleteCutImage.Dispose();
                Canvas.Instance.ReloadCanvas();
                // Marks the canvas as changed so SaveFile and IsModifiedImgage treat the crop as
                // unsaved work.
                Canvas.Instance.IsModified = true;
            }
        }

        /// <summary>
        /// Scans the context menu for an item whose lower-cased text equals name; name must itself
        /// be lower case to match, and an empty menu yields false.
        /// </summary>
        private bool EqualsCutSizeMenuItem(string name)
        {
            bool isEquals = false;
            for (int i = 0; i < this.cmsCanvasMenuItem.Items.Count; i++)
            {
                if (this.cmsCanvasMenuItem.Items[i].Text.ToLower().Equals(name))
                {
                    isEquals = true;
                    break;
                }
            }
            return isEquals;
        }

        /// <summary>
        /// Toggles the drawing toolbar and persists the new visibility; sender must be the
        /// ToolStripMenuItem that was clicked.
        /// </summary>
        private void hideDrawMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mItem = (ToolStripMenuItem)sender;
            mItem.Checked = !mItem.Checked;
            this.GE_toolBar.Visible = mItem.Checked;
            FGConfigFile.SaveToolbarVisible();
        }

        /// <summary>
        /// Same as hideDrawMenuItem_Click but for the file toolbar (GE_toolBar1).
        /// </summary>
        private void hideMainMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mItem = (ToolStripMenuItem)sender;
            mItem.Checked = !mItem.Checked;
            this.GE_toolBar1.Visible = mItem.Checked;
            FGConfigFile.SaveToolbarVisible();
        }

        /// <summary>
        /// Shows or hides the Exit button together with the separator before it; calling with no
        /// argument hides both.
        /// </summary>
        public void HideOrShowExitBtn(bool bl = false)
        {
            this.tlbtnExit.Visible = bl;
            this.sep4.Visible = bl;
        }

        public event EventSaveCutSizeHandler EventSaveCutSize;

        /// <summary>
        /// Opens a fresh crop-size editor seeded with the current list; on OK it only raises
        /// EventSaveCutSize with the dialog's list and does not assign it to Sizelist itself, so
        /// with no subscriber the result goes nowhere.
        /// </summary>
        private void tlsbtnAddCutSizeMenuItem_Click(object sender, EventArgs e)
        {
            DrawVectorShapes.frmCutSize fm = new DrawVectorShapes.frmCutSize();
            fm.Sizelist = this.Sizelist;

            if (fm.ShowDialog() == DialogResult.OK)
            {
                if (EventSaveCutSize != null)
                {
                    DrawVectorShapes.EventSaveCutSize ev = new DrawVectorShapes.EventSaveCutSize();
                    ev.Sizelist = fm.Sizelist;
                    EventSaveCutSize(ev);
                }
            }
        }

        /// <summary>
        /// Ends the drag so MouseMove stops appending the width and height readout.
        /// </summary>
        private void mainView_MouseUp(object sender, MouseEventArgs e)
        {
            isMptStart = false;
        }

        /// <summary>
        /// Press point, rounded by GraDrawTool.GetRoundPoint the same way as move points so the
        /// width and height differences compare like with like.
        /// </summary>
        private System.Drawing.Point mptStart;
        /// <summary>
        /// True only between MouseDown and MouseUp on the view.
        /// </summary>
        private bool isMptStart = false;
        private void mainView_MouseDown(object sender, MouseEventArgs e)
        {
            mptStart = new Point(e.X, e.Y);
            mptStart = GraDrawTool.GetRoundPoint(mptStart);
            isMptStart = true;
        }

        /// <summary>
        /// Shows the newly active tool's hint in the status bar; sender is expected to be a
        /// GraDrawTool.
        /// </summary>
        private void GraDrawTool_ActiveStateChanged(object sender, EventArgs e)
        {
            GraDrawTool drawTool = sender as GraDrawTool;
            sbPanelTip.Text = drawTool.Tip;
        }

        /// <summary>
        /// Updates the status bar while the mouse moves over the view; focusing the view here is
        /// what lets shortcut keys reach mainView_PreviewKeyDown.
        /// </summary>
        private void mainView_MouseMove(object sender, MouseEventArgs e)
        {
            mainView.Focus();

            Point pt = new Point(e.X, e.Y);
            pt = GraDrawTool.GetRoundPoint(pt);

            // 在主视图显示鼠标位置
            sbPanelMousePos.Text = string.Format("X= {0} Y= {1}", pt.X, pt.Y);

            // During a drag the scale panel shows the zoom plus the drag extent; pressing at
            // (10,20) and moving to (4,50) shows width 6 and height 30.
            if (isMptStart)
            {
                // 显示缩放的比例
                OnViewZoomChanged();
                sbPanelViewScale.Text += "  " + string.Format("宽= {0} 高= {1}", Math.Abs(pt.X - mptStart.X), Math.Abs(pt.Y - mptStart.Y));
            }
        }

        /// <summary>
        /// Elements[0] is the matrix's horizontal scale factor, formatted as a whole percent, so a
        /// scale of 1.3 shows about 130%.
        /// </summary>
        private void OnViewZoomChanged()
        {
            float rate = mainView.ViewMatrix.Elements[0];
            sbPanelViewScale.Text = rate.ToString("p0");
        }

        /// <summary>
        /// Title is the fixed prefix plus the canvas name, or a default name when unnamed, with a
        /// trailing asterisk while modified; e.g. a modified "a.png" becomes the prefix, "a.png"
        /// and "*".
        /// </summary>
        private void canvas_Modified(object sender, EventArgs e)
        {
            // 添加修改过的*号
            Canvas cvs = Canvas.Instance;
            string strTitle = "图形编辑器 -- ";
            if (cvs.Name != null && cvs.Name.Length > 0)
                strTitle += cvs.Name;
            else
                strTitle += "NewImage.bmp";
            if (cvs.IsModified)
                strTitle += "*";
            this.Text = strTitle;

            // Undo is only enabled here; disabling it is left to tlBtnUndo_Click and
            // InitEditStackMgr.
            if (Canvas.Instance.GraList.Count > 0)
            {
                this.tlBtnUndo.Enabled = true;
            }
        }

        /// <summary>
        /// The pen width item currently showing the red check frame; starts as item 0.
        /// </summary>
        private MenuItem selectedPenWidthMenuItem;

        /// <summary>
        /// Builds 16 owner-drawn items with texts 0 to 15; each item's Index decides the pen width
        /// in PenWidthMenu_Click, indexes 0 to 5 giving 1 to 6 and 6 to 15 giving 12 to 30.
        /// </summary>
        private void InitPenWidthToolBarButton()
        {
            MenuItem[] penWidthMenus = new MenuItem[16];
            for (int nIndex = 0; nIndex < penWidthMenus.Length; nIndex++)
            {
                penWidthMenus[nIndex] = new MenuItem(nIndex.ToString());
                penWidthMenus[nIndex].MeasureItem += new MeasureItemEventHandler(GE_MeasureItem);
                penWidthMenus[nIndex].DrawItem += new DrawItemEventHandler(PenWidthMenu_DrawItem);
                penWidthMenus[nIndex].Click += new EventHandler(PenWidthMenu_Click);
                penWidthMenus[nIndex].OwnerDraw = true;
            }

            selectedPenWidthMenuItem = penWidthMenus[0];
            selectedPenWidthMenuItem.Checked = true;

            muPenWidth.MenuItems.AddRange(penWidthMenus);
        }

        /// <summary>
        /// Gives every owner-drawn pen width item the same 80x20 size.
        /// </summary>
        private void GE_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // 设置菜单的大小
            e.ItemHeight = 20;
            e.ItemWidth = 80;
        }

        /// <summary>
        /// Draws each item as a horizontal line inset 6 pixels from both sides, Index+1 pixels
        /// thick, with a red frame around the checked item.
        /// </summary>
        private void PenWidthMenu_DrawItem(object sender, DrawItemEventArgs e)//sender：呈现事件的 Control。e：包含呈现事件数据的 DrawItemEventArgs
        {
            Point ptStart = new Point(e.Bounds.X + 6, e.Bounds.Y + e.Bounds.Height / 2);
            Point ptEnd = new Point(e.Bounds.Right - 6, ptStart.Y);

            MenuItem item = sender as MenuItem;

            using (Pen pen = new Pen(Color.Black, item.Index + 1))
            {
                e.Graphics.DrawLine(pen, ptStart, ptEnd);
            }

            // 如果是选择状态则进行下列渲染
            if (item.Checked)
            {
                Rectangle rect = e.Bounds;
                // Shrinks the frame 4 pixels on the left and right so it sits inside the item
                // bounds.
                rect.Inflate(-4, 0);
                e.Graphics.DrawRectangle(Pens.Red, rect);
            }
        }

        /// <summary>
        /// Applies a pen width chosen from the menu; any choice, even the already selected one,
        /// turns off automatic widths in SetFontSize.
        /// </summary>
        private void PenWidthMenu_Click(object sender, EventArgs e)
        {
            isAutoPenWidth = false;
            MenuItem selectedItem = sender as MenuItem;
            if (selectedItem == selectedPenWidthMenuItem)
                return;
            selectedPenWidthMenuItem.Checked = false;
            selectedPenWidthMenuItem = selectedItem;
            selectedPenWidthMenuItem.Checked = true;

            // Index 3 gives width 4; index 6 first gives 7 and is then overwritten with 12, index
            // 15 with 30.
            DrawEnvMgr.Instance.PenWidth = selectedItem.Index + 1;
            if (selectedItem.Index > 5)
                DrawEnvMgr.Instance.PenWidth = selectedItem.Index * 2;
        }

        /// <summary>
        /// Enables Cut and Copy only while a selection rectangle exists, and Paste only while a
        /// copied image is held.
        /// </summary>
        private void selectTool_StateChanged(object sender, EventArgs e)
        {
            SelectDrawTool selectTool = sender as SelectDrawTool;
            
            if (selectTool.SelectRectGra != null)
            {
                this.tlBtnCut.Enabled = true;
                this.tlBtnCopy.Enabled = true;
            }
            else
            {
                this.tlBtnCut.Enabled = false;
                this.tlBtnCopy.Enabled = false;
            }

            if (selectTool.CopyImage != null)
            {
                this.pasteMenuItem.Enabled = true;
            }
            else
            {
                this.pasteMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Registers each drawing tool with the tool manager and binds it to its toolbar button via
        /// TblBtn; the select and text tools are shared singletons, the rest are created here.
        /// </summary>
        private void InitGraDrawTool()
        {
            GraDrawToolMgr mgr = GraDrawToolMgr.Instance;

            SelectDrawTool selTool = SelectDrawTool.Instance;
            selTool.TblBtn = tlBtnSelect;
            selTool.StateChanged += new EventHandler(selectTool_StateChanged);
            // Called once directly so the Cut, Copy and Paste states are right before any
            // selection event fires.
            selectTool_StateChanged(selTool, EventArgs.Empty);

            GraDrawToolMgr.Instance.AddDrawTool(selTool);

            LineDrawTool lineTool = new LineDrawTool();
            lineTool.TblBtn = tlBtnLine;
            GraDrawToolMgr.Instance.AddDrawTool(lineTool);

            ArrowDrawTool arrowTool = new ArrowDrawTool();
            arrowTool.TblBtn = tlBtnArrow;
            GraDrawToolMgr.Instance.AddDrawTool(arrowTool);

            MobileViewsDrawTool handTool = new MobileViewsDrawTool();
            handTool.TblBtn = this.tlbtnhand;
            GraDrawToolMgr.Instance.AddDrawTool(handTool);

            LinesDrawTool linesTool = new LinesDrawTool();
            linesTool.TblBtn = tlBtnLines;
            GraDrawToolMgr.Instance.AddDrawTool(linesTool);

            CutFrameRectDrawTool cutFrameTool = new CutFrameRectDrawTool();
            cutFrameTool.TblBtn = tlbtnCutFrame;
            GraDrawToolMgr.Instance.AddDrawTool(cutFrameTool);

            FreehandDrawTool freehandTool = new FreehandDrawTool();
            freehandTool.TblBtn = tlBtnFreehand;
            GraDrawToolMgr.Instance.AddDrawTool(freehandTool);

            EraseDrawTool eraseTool = new EraseDrawTool();
            eraseTool.TblBtn = tlBtnErase;
            GraDrawToolMgr.Instance.AddDrawTool(eraseTool);

            FrameRectDrawTool frameRectDrawTool = new FrameRectDrawTool();
            frameRectDrawTool.TblBtn = tlBtnFrameRect;
            GraDrawToolMgr.Instance.AddDrawTool(frameRectDrawTool);

            FillRectDrawTool fillRectDrawTool = new FillRectDrawTool();
            fillRectDrawTool.TblBtn = tlBtnFillRect;
            GraDrawToolMgr.Instance.AddDrawTool(fillRectDrawTool);

            FrameEllipseDrawTool frameEllipseTool = new FrameEllipseDrawTool();
            frameEllipseTool.TblBtn = tlBtnFrameEllipse;
            GraDrawToolMgr.Instance.AddDrawTool(frameEllipseTool);

            FillEllipseDrawTool fillEllipseTool = new FillEllipseDrawTool();
            fillEllipseTool.TblBtn = tlBtnFillEllipse;
            GraDrawToolMgr.Instance.AddDrawTool(fillEllipseTool);

            ImageDrawTool imageTool = new ImageDrawTool();
            imageTool.TblBtn = tlBtnImage;
            GraDrawToolMgr.Instance.AddDrawTool(imageTool);

            TextDrawTool textTool = TextDrawTool.Instance;
            textTool.TblBtn = tlBtnText;
            GraDrawToolMgr.Instance.AddDrawTool(textTool);

            // Running Undo then Redo at startup sets the Undo and Redo button enabled states from
            // the current canvas and redo list.
            tlBtnUndo_Click();
            tlBtnRedo_Click();
        }
        #endregion
        #region event handles

        // Toolbrar1
        //
        private void GE_toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Any button other than Text finishes an open text edit first, so typed text is
            // committed before the tool or view changes.
            ToolBarButton button = e.Button;
            if (button != tlBtnText)
                TextDrawTool.Instance.EndTextEditing(true);

            if (button == tlBtnLine)
                tlBtnLine_Click();
            else if (button == tlBtnArrow)
                tlBtnArrow_Click();
            else if (button == tlBtnLines)
                tlBtnLines_Click();
            else if (button == tlBtnFreehand)
                tlBtnFreehand_Click();
            else if (button == tlBtnFrameRect)
                tlBtnFrameRect_Click();
            else if (button == tlbtnCutFrame)
                tlbtnCutFrame_Click();
            else if (button == tlBtnFillRect)
                tlBtnFillRect_Click();
            else if (button == tlBtnFrameEllipse)
                tlBtnFrameEllipse_Click();
            else if (button == tlBtnFillEllipse)
                tlBtnFillEllipse_Click();
            else if (button == tlBtnZoomIn)
                tlBtnZoomIn_Click();
            else if (button == tlBtnZoomOut)
                tlBtnZoomOut_Click();
            else if (button == tlbtnhand)
                tlbtnhand_Click();
            else if (button == tlBtnZoomResume)
                tlBtnZoomResume_Click();
            else if (button == tlBtnImage)
                tlBtnImage_Click();
            else if (button == tlBtnText)
                tlBtnText_Click();
            else if (button == tlBtnErase)
                tlBtnErase_Click();
            else if (button == tlbtnExit)
            {
                // Separators and unmatched buttons fall through without action; Exit closes the
                // form.
                Close();
            }
        }

        void tlBtnSelect_Click()
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Select);
        }
        //tlbtnline
        void tlBtnLine_Click()
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Line);
        }
        //tlBtnArrow
        void tlBtnArrow_Click()
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Arrow);
        }
        //tlBtnLines
        void tlBtnLines_Click()
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Lines);
        }
        //tlbtnCutFrame_Click
        void tlbtnCutFrame_Click()
        {
            cutImageSizeMenuItem_Click(null, null);
        }

        void tlBtnFreehand_Click()
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Freehand);
        }

        void tlBtnErase_Click()//橡皮擦
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Erase);
        }

        void tlBtnFrameRect_Click()
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.FrameRect);
        }

        void tlBtnFillRect_Click()
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.FillRect);
        }

        void tlBtnFrameEllipse_Click()
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.FrameEllipse);
        }

        void tlBtnFillEllipse_Click()
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.FillEllipse);
        }

        void tlBtnImage_Click()
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Image);
        }

        void tlBtnText_Click()
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Text);
        }

        void tlBtnCut_Click()
        {
            SelectDrawTool.Instance.Cut();
        }

        /// <summary>
        /// True while the view is in fit-to-panel mode; Zoom In and Zoom Out clear it, fit and open
        /// set it, and mainView_SizeChanged refits only while it is set.
        /// </summary>
        private bool isZoomResume = true;
        void tlBtnZoomIn_Click()
        {
            this.isZoomResume = false;
            // Scales the view by 1.3, then refreshes the percentage and rescales the font and pen
            // for the new zoom.
            mainView.ScaleView(1.3f);
            // 显示缩放的比例
            OnViewZoomChanged();

            SetFontSize();
        }

        void tlBtnZoomOut_Click()
        {
            this.isZoomResume = false;
            // Scales the view by 0.7, the counterpart of Zoom In.
            mainView.ScaleView(0.7f);
            // 显示缩放的比例
            OnViewZoomChanged();

            SetFontSize();
        }

        void tlbtnhand_Click()
        {
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.MobileViews);
        }

        /// <summary>
        /// True until the user picks a pen width from the menu; New, Open and OpenSourceBitmap set
        /// it back so SetFontSize again chooses widths.
        /// </summary>
        private bool isAutoPenWidth = true;

        /// <summary>
        /// Divides the current font size by the zoom so text keeps its on-screen size, then snaps
        /// the result into fixed steps and sets a matching pen width. With a 20 point font, zoom
        /// 0.05 gives 400, capped to 300 with pen 12; zoom 0.1 gives 200, which lands in the step
        /// above 100, so size 100 and pen 6.
        /// </summary>
        private void SetFontSize()
        {
            float rate = mainView.ViewMatrix.Elements[0];
            float size = DrawEnvMgr.Instance.Font.Size / rate;

            // At 100 or below, the font resets to 20 and, unless the user picked a width, the pen
            // width to 1.
            if (size > 300)
            {
                size = 300;
                if (isAutoPenWidth)
                    DrawEnvMgr.Instance.PenWidth = 12;
            }
            else if (size > 200)
            {
                // Sizes above 200 up to 300 also become 100, with pen 8.
                size = 100;
                if (isAutoPenWidth)
                    DrawEnvMgr.Instance.PenWidth = 8;
            }
            else if (size > 100)
            {
                size = 100;
                if (isAutoPenWidth)
                    DrawEnvMgr.Instance.PenWidth = 6;
            }
            else
            {
                size = 20;
                if (isAutoPenWidth)
                    DrawEnvMgr.Instance.PenWidth = 1;
            }

            // Replaces the shared font with the same family at the snapped size; the status bar
            // font panel is not refreshed here.
            DrawEnvMgr.Instance.Font = new Font(DrawEnvMgr.Instance.Font.FontFamily, size);

            setMainViewLocation();
        }

        /// <summary>
        /// 在顶端显示全部画布
        /// </summary>
        public void tlBtnZoomResume_Click()
        {
            isZoomResume = true;
            float rate = 1f;
            if (panelView.Width > panelView.Height)// 水平显示满，以高度的比率显示缩放
            {
                rate = (float)panelView.Height / Canvas.Instance.Size.Height;
            }
            else// 垂直显示满，以宽度的比率显示缩放
            {
                rate = (float)panelView.Width / Canvas.Instance.Size.Width;
            }
            // Resetting the matrix first makes the scale absolute rather than relative to the
            // previous zoom.
            mainView.ViewMatrix.Reset();
            mainView.ScaleView(rate);

            // 显示缩放的比例
            OnViewZoomChanged();

            SetFontSize();
        }

        /// <summary>
        /// 让画布在视图中水平和垂直显示
        /// </summary>
        private void setMainViewLocation()
        {
            Size minSize = mainView.AutoScrollMinSize;
            Point mainViewLocation = new Point(0, 0);
            if (minSize.Width > panelView.Width)
            {
                mainView.Location = mainViewLocation;
                mainView.Size = panelView.Size;
            }
            else
            {
                int viewWidth = panelView.Width - (panelView.Width - minSize.Width) / 2;

                mainView.Location = new Point(panelView.Width - viewWidth, 0);
            
                mainView.Size = new Size(viewWidth, panelView.Size.Height);
            }
        }

        // Toolbar
        //
        private void GE_toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Same text-commit rule as the drawing toolbar before dispatching the file toolbar's
            // buttons.
            ToolBarButton button = e.Button;
            if (button != tlBtnText)
                TextDrawTool.Instance.EndTextEditing(true);

            if (button == tlBtnNew)
                tlBtnNew_Click();
            else if (button == tlBtnOpen)
                tlBtnOpen_Click();
            else if (button == tlbtnreload)
                tlbtnreload_Click();
            else if (button == tlbtnSaveExplain)
                tlbtnSaveExplain_Click();
            else if (button == tlBtnSave)
                tlBtnSave_Click();
            else if (button == tlBtnUndo)
                tlBtnUndo_Click();
            else if (button == tlBtnRedo)
                tlBtnRedo_Click();
            else if (button == tlBtnColor)
                tlBtnColor_Click();
            else if (button == tlBtnFont)
                tlBtnFont_Click();
            else if (button == tlBtnCut)
                tlBtnCut_Click();
            else if (button == tlBtnCopy)
                tlBtnCopy_Click();
            else if (button == tlBtnSelect)
                tlBtnSelect_Click();
            else if (button == tlbtnprintpreview)
            {
                // Mono leaves its preview controller on the document; the next print needs its own.
                System.Drawing.Printing.PrintController printController = printDocument1.PrintController;
                // The preview dialog runs modally; the controller saved just before is restored
                // afterwards.
                printPreviewDialog1.ShowDialog();
                printDocument1.PrintController = printController;
            }
            else if (button == tlbtnprint)
                this.menuPrint_Click(null, null);
            else if (button == tlbtnprintSet)
                this.menuPageSetting_Click(null, null);
            else if (button == tlbtnSaves)
                tlBtnSaves_Click();
        }

        // print

        private void menuPrint_Click(object sender, EventArgs e)//调用打印程序
        {
            try
            {
                this.printDocument1.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show("打印文件出错 - " + ex.Message);
            }
        }

        /// <summary>
        /// The page setup dialog is bound to printDocument1 in the designer, so margins chosen here
        /// apply to printing and preview.
        /// </summary>
        private void menuPageSetting_Click(object sender, EventArgs e)//纸张设置菜单
        {
            try
            {
                this.pageSetupDialog1.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误 - " + ex.Message);
            }
        }

        // copy
        void tlBtnCopy_Click()
        {
            SelectDrawTool.Instance.Copy();
        }

        // color
        void tlBtnColor_Click()
        {
            ColorDialog dlg = new ColorDialog();
            dlg.Color = DrawEnvMgr.Instance.Color;
            if (DialogResult.OK == dlg.ShowDialog())
            {
                DrawEnvMgr.Instance.Color = dlg.Color;
                UpdateColorBtnImage(dlg.Color);
            }
        }

        /// <summary>
        /// Paints a color strip into the icons of the color and text buttons in the shared image
        /// list: a 22x8 strip at (2,18) for color and a 24x8 strip at (0,18) for text.
        /// </summary>
        private void UpdateColorBtnImage(System.Drawing.Color color)//重新生成颜色图片
        {
            int nIndex = tlBtnColor.ImageIndex;
            Image image = GE_imageList.Images[nIndex];
            using (Graphics g = Graphics.FromImage(image))
            {
                using(Brush brush = new System.Drawing.SolidBrush(color))
                {
                    g.FillRectangle(brush, new System.Drawing.Rectangle(2, 18, 22, 8));
                }
            }
            // The edited image is stored back into the list, and switching ImageIndex to 0 and
            // back makes the toolbar redraw the button with it.
            GE_imageList.Images[nIndex] = image;
            tlBtnColor.ImageIndex = 0;
            tlBtnColor.ImageIndex = nIndex;

            nIndex = tlBtnText.ImageIndex;
            image = GE_imageList.Images[nIndex];
            using (Graphics g = Graphics.FromImage(image))
            {
                using (Brush brush = new System.Drawing.SolidBrush(color))
                {
                    g.FillRectangle(brush, new System.Drawing.Rectangle(0, 18, 24, 8));
                }
            }
            GE_imageList.Images[nIndex] = image;
            tlBtnText.ImageIndex = 0;
            tlBtnText.ImageIndex = nIndex;
        }

        // font
        void tlBtnFont_Click()
        {
            FontDialog dlg = new FontDialog();
            dlg.Font = DrawEnvMgr.Instance.Font;
            if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(this))
            {
                DrawEnvMgr.Instance.Font = dlg.Font;

                // update UI
                UpdateFontPanel();
            }
        }

        /// <summary>
        /// Shows e.g. "Arial -- 20" for a 20 point Arial font.
        /// </summary>
        private void UpdateFontPanel()
        {
            Font font = DrawEnvMgr.Instance.Font;
            sbPanelFont.Text = string.Format("{0} -- {1}", font.Name, font.Size);
        }

        // undo
        void tlBtnUndo_Click()
        {
            GraEditStackMgr.Instance.Undo();
            if (Canvas.Instance.GraList.Count == 0)
            {
                tlBtnUndo.Enabled = false;
            }

            if (GraEditStackMgr.Instance.GraRedoList.Count > 0)
            {
                tlBtnRedo.Enabled = true;
            }
        }

        // redo
        void tlBtnRedo_Click()
        {
            GraEditStackMgr.Instance.Redo();

            if (GraEditStackMgr.Instance.GraRedoList.Count == 0)
            {
                tlBtnRedo.Enabled = false;
            }

            if (Canvas.Instance.GraList.Count > 0)
            {
                tlBtnUndo.Enabled = true;
            }
        }

        /// <summary>
        /// Disables both history buttons, empties the edit stack, then sets the active tool again
        /// by its own type.
        /// </summary>
        private void InitEditStackMgr()
        {
            this.tlBtnUndo.Enabled = false;
            this.tlBtnRedo.Enabled = false;
            GraEditStackMgr.Instance.Clear();
            GraDrawTool drawTool = GraDrawToolMgr.Instance.ActiveDrawTool;
            if (drawTool != null)
                GraDrawToolMgr.Instance.SetActiveTool(drawTool.Type);
        }

        // new

        void tlBtnNew_Click()
        {
            isAutoPenWidth = true;
  
            if (false == SaveFile(true))
                return;

            Canvas.Instance.Close();

            NewCanvasCfg dlg = new NewCanvasCfg();
            dlg.Text = "新建画图";
            if (System.Windows.Forms.DialogResult.OK != dlg.ShowDialog())
                return;

            // Selection is switched off before the canvas is rebuilt.
            SelectDrawTool.Instance.IsActive = false;
            Canvas.Instance.Init(null, dlg.CanvasSize, dlg.CanvasBackColor);
            InitEditStackMgr();

            Canvas.Instance.Update();
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Freehand);
            tlBtnFreehand.Pushed = true;
        }

        // open
        void tlBtnOpen_Click()
        {
            isAutoPenWidth = true;
            isZoomResume = true;

            if (false == Canvas.Instance.Open())
                return;
            SelectDrawTool.Instance.IsActive = false;
            //清空 undo沉淀
            InitEditStackMgr();
            GraDrawToolMgr.Instance.SetActiveTool(GraDrawType.Freehand);
            tlBtnFreehand.Pushed = true;
            Canvas.Instance.Close();

            this.SetFontSize();
        }

        void  tlbtnreload_Click()
        {
            Canvas.Instance.ReloadCanvas();
        }

        /// <summary>
        /// 保存绘制说明图片时取到的保存路径
        /// </summary>
        public string SourceBitmapFilePath
        {
            get { return sourceBitmapFilePath; }
            set { sourceBitmapFilePath = value; }
        }

        /// <summary>
        /// 保存绘制说明图片时取到的文件名。
        /// </summary>
        public string SourceBitmapFileName
        {
            get { return sourceBitmapFileName; }
            set { sourceBitmapFileName = value; }
        }

        /// <summary>
        /// 在绘制的主图下绘制，绘制完成后将其存储为并返回一个Umage 方便保存
        /// </summary>
        public Bitmap EplainBitmap
        {
            get {
                return Canvas.Instance.GetNewBitmap();
            }
        }

        /// <summary>
        /// 绘制完成后的说明图片保存的图片名称
        /// </summary>
        public string EplainBitmapTitle
        {
            get { return eplainBitmapTitle; }
            set { eplainBitmapTitle = value; }
        }

        /// <summary>
        /// 绘制完成后的图片保存路径 “Explain/”开头
        /// </summary>
        public string EplainBitmapFilePath
        {
            get { return eplainBitmapFilePath; }
            set { eplainBitmapFilePath = value; }
        }

        /// <summary>
        /// Opens the saved explain image when its path has more than one character, takes its file
        /// name as the title so the next explain save reuses it without asking, and fits the view.
        /// </summary>
        public void OpenEplainBitmapFilePath()
        {
            if (EplainBitmapFilePath.Length > 1)
            {
                Canvas.Instance.OpenFile(EplainBitmapFilePath, false);
                // E.g. "Explain/a_1.Explain.png" gives the title "a_1.Explain.png".
                EplainBitmapTitle = Path.GetFileName(EplainBitmapFilePath);
                this.tlBtnZoomResume_Click();
            }
        }

        /// <summary>
        /// Both paths and both names start empty, which is what the Length checks treat as unset.
        /// </summary>
        private string sourceBitmapFilePath = "";
        private string sourceBitmapFileName = "";
        private string eplainBitmapTitle = "";
        private string eplainBitmapFilePath = "";

        /// <summary>
        /// Opens the source image when its path is set and clears the title so the next explain
        /// save asks for a name; the view is fitted even when nothing was opened.
        /// </summary>
        public void OpenSourceBitmap()
        {
            isAutoPenWidth = true;

            if (SourceBitmapFilePath.Length > 1)
            {
                Canvas.Instance.OpenFile(SourceBitmapFilePath, false);
                EplainBitmapTitle = "";
            }
            this.tlBtnZoomResume_Click();
        }

        private string GetDirectoryNameFilePath(string path)
        {
            // The platform's separator is appended so a file name can be joined directly. For
            // example, "Explain/b.png" gives "Explain/" under Mono, "C:\a\b.png" "C:\a\" on Windows.
            return Path.GetDirectoryName(path) + Path.DirectorySeparatorChar;
        }

        public bool IsModifiedImgage
        {
            get
            {
                return Canvas.Instance.IsModified;
            }
        }

        /// <summary>
        /// Passed to the title dialog in tlbtnSaveExplain_Click.
        /// </summary>
        string explainProductName = "";//图片编辑产生的产品名称（要合并成自动效果图时用到）

        public string ExplainProductName
        {
            get { return explainProductName; }
            set { explainProductName = value; }
        }

        /// <summary>
        /// Raised after each successful explain save with a fresh render of the canvas.
        /// </summary>
        public event EventExplainSavedHandler EplainBitmapSaved;

        /// <summary>
        /// Without a title it asks for one, builds the file name from the source name and places it
        /// in the folder of the current explain path. Then it saves the canvas under that path and
        /// notifies subscribers; it returns false only when the title dialog is cancelled.
        /// </summary>
        public bool tlbtnSaveExplain_Click()
        {
            if (EplainBitmapTitle.Trim().Length <= 0)
            {
                // The target folder comes from the current EplainBitmapFilePath, so that property
                // must already hold a path with a folder part.
                string path = GetDirectoryNameFilePath(EplainBitmapFilePath);

                frmEplainBitmapTitle fm = new frmEplainBitmapTitle(path, SourceBitmapFileName, ExplainProductName);

                if (DialogResult.OK == fm.ShowDialog())
                {
                    // Source base name, "_", the entered text, ".Explain" and the source
                    // extension: source "a.png" with input "1" becomes "a_1.Explain.png".
                    EplainBitmapTitle =
                        Path.GetFileNameWithoutExtension(SourceBitmapFileName) + "_" +
                        fm.BitmapFileName + ".Explain" +
                        Path.GetExtension(SourceBitmapFileName);
                    EplainBitmapFilePath = path + EplainBitmapTitle;

                    // Creates the folder on first use so the save below has somewhere to write.
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                }
                else
                {
                    return false;
                }
            }

            // Save writes to the canvas name, so the explain path is set as the name first.
            Canvas.Instance.Name = EplainBitmapFilePath;

            Canvas.Instance.Save();

            if (EplainBitmapSaved != null)
            {
                EventExplainSaved ev = new EventExplainSaved();
                ev.ExplainBitmap = Canvas.Instance.GetNewBitmap();
                ev.FileName = EplainBitmapTitle;
                ev.FilePath = EplainBitmapFilePath;
                EplainBitmapSaved(ev);
            }
            return true;
        }

        // save
        void tlBtnSave_Click()
        {
            SaveFile(false);
        }

        void tlBtnSaves_Click()
        {
            menuSaveAs_Click(null, null);
        }

        /// <summary>
        /// Returns true when there is nothing to save, when the user declines, or after saving;
        /// false when the user cancels the prompt or a file dialog. An unnamed canvas and a named
        /// one never saved both go through a file dialog; a canvas saved before is written straight
        /// back.
        /// </summary>
        private bool SaveFile(bool isNeedWarning)
        {
            if (false == Canvas.Instance.IsModified)
                return true;

            if (isNeedWarning)
            {
                DialogResult result = MessageBox.Show(this, "该文件已被修改，你需要保存它吗?", "警告", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Cancel)
                    return false;
                if (result == DialogResult.No)
                    return true;
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = fileFilter;
            dlg.RestoreDirectory = true;

            // 1.新的文件
            if (Canvas.Instance.Name == null || Canvas.Instance.Name.Length == 0)
            {
                // Filter indexes are 1-based; 1 is the combined bitmap entry.
                dlg.FilterIndex = 1;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                Canvas.Instance.Name = dlg.FileName;
            }
            else// 2.已打开文件，但还没保存过, 即为截取的屏幕内容
            {
                if (Canvas.Instance.IsSavedOnce == false)
                {
                    dlg.FileName = Canvas.Instance.Name;
                    dlg.FilterIndex = GetFilterIndexByFileName(dlg.FileName);
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return false;
                    Canvas.Instance.Name = dlg.FileName;
                }
            }

            Canvas.Instance.Save();
            return true;
        }

        /// <summary>
        /// Four filter entries; only the first, combined entry includes png, which matters for
        /// GetFilterIndexByFileName.
        /// </summary>
        private string fileFilter = "位图文件|*.bmp;*.jpg;*.gif;*.png|Bitmap files (*.bmp)|*.bmp|Jpg files (*.jpg)|*.jpg|Gif files (*.gif)|*.gif";


        /// <summary>
        /// Maps an extension to its filter entry with a case-sensitive match, so ".bmp" gives 2
        /// while ".BMP", ".png" or no extension give the combined entry 1.
        /// </summary>
        private int GetFilterIndexByFileName(string fileName)
        {
            string ext = Path.GetExtension(fileName);
            if (ext == ".bmp")
                return 2;
            else if (ext == ".jpg")
                return 3;
            else if (ext == ".gif")
                return 4;
            else
                return 1;
        }

        /// <summary>
        /// Always shows the dialog prefilled with the current name; Cancel leaves the name and file
        /// untouched.
        /// </summary>
        private void menuSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = fileFilter;
            dlg.RestoreDirectory = true;
            dlg.FileName = Canvas.Instance.Name;
            dlg.FilterIndex = GetFilterIndexByFileName(dlg.FileName);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Canvas.Instance.Name = dlg.FileName;
                Canvas.Instance.Save();
            }
        }

        /// <summary>
        /// Edits size and background color; on OK the canvas is resized, eraser elements are
        /// recolored to the new background, and the canvas is repainted.
        /// </summary>
        private void SetCanvasProperty()
        {
            NewCanvasCfg dlg = new NewCanvasCfg();
            dlg.Text = "设置画布属性";
            dlg.CanvasSize = Canvas.Instance.Size;
            dlg.CanvasBackColor = Canvas.Instance.BackColor;

            // 调用对话框模态窗口
            if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
            {
                // 设置画布大小
                Canvas.Instance.Size = dlg.CanvasSize;

                // 重设橡皮擦的颜色
                foreach (GraEditor.Elements.GraElement gra in Canvas.Instance.GraList)
                {
                    // Eraser strokes are painted in the background color, so they must follow it
                    // or erased areas would show the old color; line erasers carry only a pen,
                    // rectangle erasers a pen and a brush.
                    if (gra is GraEditor.Elements.EraseLinesGra)
                    {
                        gra.PenExt.Color = dlg.CanvasBackColor;
                    }

                    if (gra is GraEditor.Elements.EraseRectGra)
                    {
                        gra.PenExt.Color = dlg.CanvasBackColor;
                        gra.BrushExt.Color = dlg.CanvasBackColor;
                    }
                }

                // 设置背景色
                Canvas.Instance.BackColor = dlg.CanvasBackColor;

                // 更新画布
                Canvas.Instance.Update();
            }
        }

        /// <summary>
        /// 流程图图片模式下的粘贴
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            // Unlike Ctrl+V in frmMain_KeyUp, this does not reset ContextMenuMousePos before
            // pasting.
            SelectDrawTool.Instance.Paste();
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu's Opening event is handed to the view's popup handler.
            mainView.contextMenu1_Popup(sender, e);
        }

        private void toolStripMenuItemSetCanvasProperty_Click(object sender, EventArgs e)
        {
            SetCanvasProperty();
        }

        /// <summary>
        /// Prints one page: clips to the canvas rectangle, draws every element in list order, and
        /// paints erasers white for the paper before setting them back to the canvas background.
        /// Errors are shown in a message box; HasMorePages is never set.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;

                Region rgn = new Region(new Rectangle(new Point(0, 0), Canvas.Instance.Size));
                // The current clip is kept so it can be put back once drawing is done.
                Region rgn0 = g.Clip;
                g.Clip = rgn;

                foreach (GraEditor.Elements.GraElement gra in Canvas.Instance.GraList)
                {
                    if (gra is GraEditor.Elements.EraseLinesGra)
                    {
                        gra.PenExt.Color = Color.White;
                        gra.Draw(g);
                        gra.PenExt.Color = Canvas.Instance.BackColor;
                    }
                    else if (gra is GraEditor.Elements.EraseRectGra)
                    {
                        gra.PenExt.Color = Color.White;
                        gra.BrushExt.Color = Color.White;
                        gra.Draw(g);
                        gra.PenExt.Color = Canvas.Instance.BackColor;
                        gra.BrushExt.Color = Canvas.Instance.BackColor;
                    }
                    else
                        gra.Draw(g);
                }

                g.Clip = rgn0;
                rgn.Dispose();
                rgn0.Dispose();
            }
            catch (Exception err)
            {
                MessageBox.Show("当前文档打印错误 - " + err.Message);
            }
        }

        private void mainView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Routes key presses on the focused view through the same shortcut handler as the
            // form's KeyUp.
            frmMain_KeyUp(null, new KeyEventArgs(e.KeyData));
        }

        /// <summary>
        /// Delete, Escape and the Ctrl+A, V, C, X, Z and Y shortcuts act on the selection tool or
        /// the edit history; afterwards every key, handled or not, is also passed to the view's
        /// active tool.
        /// </summary>
        private void frmMain_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                SelectDrawTool.Instance.ClearRectGra();
            }
            else if (e.KeyCode == Keys.A && e.Control)
            {               
                SelectDrawTool.Instance.AllSelectedRect();
            }
            else if (e.KeyCode == Keys.V && e.Control)
            {
                // Ctrl+V pastes at the canvas origin by setting the paste position to (0,0) first.
                SelectDrawTool.Instance.ContextMenuMousePos = new System.Drawing.Point(0, 0);
                SelectDrawTool.Instance.Paste();
            }
            else if (e.KeyCode == Keys.C && e.Control)
            {
                SelectDrawTool.Instance.Copy();
            }
            else if (e.KeyCode == Keys.X && e.Control)
            {
                SelectDrawTool.Instance.Cut();
            }
            else if (e.KeyCode == Keys.Z && e.Control)
            { 
                //撤消
                tlBtnUndo_Click();
            }
            else if (e.KeyCode == Keys.Y && e.Control)
            {
                //回复
                tlBtnRedo_Click();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                //取消所有的选择框
                SelectDrawTool.Instance.ClearSelected();
            }

            mainView.OnKeyUpTool(e);
        }

        private void numericUpDownW_ValueChanged(object sender, EventArgs e)
        {
           
        }

        private void numericUpDownH_ValueChanged(object sender, EventArgs e)
        {
            numericUpDownW_ValueChanged(null, null);
        }

        private void label1_Click(object sender, EventArgs e)
        {
           
        }

        private void label2_Click(object sender, EventArgs e)
        {
           
        }
        #endregion

        #region designer
        /// <summary>
        /// Controls created and laid out in InitializeComponent; GE_toolBar1 is the file toolbar
        /// toggled by hideMainMenuItem and GE_toolBar the drawing toolbar toggled by
        /// hideDrawMenuItem.
        /// </summary>
        private System.Windows.Forms.ToolBar GE_toolBar1;
        private System.Windows.Forms.ToolBarButton tlBtnNew;
        private System.Windows.Forms.ToolBarButton tlBtnOpen;
        private System.Windows.Forms.ToolBarButton tlBtnSave;
        private System.Windows.Forms.ToolBarButton sp1;
        private System.Windows.Forms.ToolBarButton tlBtnSelect;
        private System.Windows.Forms.ToolBarButton tlBtnCopy;
        private System.Windows.Forms.ToolBarButton tlBtnCut;
        private System.Windows.Forms.ToolBarButton sp2;
        private System.Windows.Forms.ToolBarButton sp5;
        private System.Windows.Forms.ToolBarButton tlBtnUndo;
        private System.Windows.Forms.ToolBarButton tlBtnRedo;
        private System.Windows.Forms.ToolBarButton tlBtnFont;
        private System.Windows.Forms.ToolBarButton tlBtnColor;
        private System.Windows.Forms.ToolBarButton tlBtnPenWidth;
        private System.Windows.Forms.StatusBar GE_statusBar;
        private System.Windows.Forms.StatusBarPanel sbPanelTip;
        private System.Windows.Forms.StatusBarPanel sbPanelFont;
        private System.Windows.Forms.StatusBarPanel sbPanelViewScale;
        private System.Windows.Forms.StatusBarPanel sbPanelMousePos;
        private System.Windows.Forms.ToolBar GE_toolBar;
        private System.Windows.Forms.ToolBarButton tlBtnErase;
        private System.Windows.Forms.ToolBarButton sep2;
        private System.Windows.Forms.ToolBarButton tlBtnLine;
        private System.Windows.Forms.ToolBarButton tlBtnArrow;
        private System.Windows.Forms.ToolBarButton tlBtnLines;
        private System.Windows.Forms.ToolBarButton tlBtnFreehand;
        private System.Windows.Forms.ToolBarButton tlBtnFrameRect;
        private System.Windows.Forms.ToolBarButton tlBtnFillRect;
        private System.Windows.Forms.ToolBarButton tlBtnFrameEllipse;
        private System.Windows.Forms.ToolBarButton tlBtnFillEllipse;
        private System.Windows.Forms.ToolBarButton tlBtnImage;
        private System.Windows.Forms.ToolBarButton tlBtnText;
        private System.Windows.Forms.ToolBarButton sep3;
        private System.Windows.Forms.ToolBarButton tlBtnZoomIn;
        private System.Windows.Forms.ToolBarButton tlBtnZoomOut;
        private System.Windows.Forms.ToolBarButton tlBtnZoomResume;
        private System.Windows.Forms.ToolBarButton sep4;
        /// <summary>
        /// Shared by both toolbars; UpdateColorBtnImage edits two of its entries in place.
        /// </summary>
        private System.Windows.Forms.ImageList GE_imageList;
        /// <summary>
        /// Drop-down of tlBtnPenWidth, filled with owner-drawn items in InitPenWidthToolBarButton.
        /// </summary>
        private System.Windows.Forms.ContextMenu muPenWidth;
        private System.Windows.Forms.ContextMenuStrip cmsCanvasMenuItem;
        /// <summary>
        /// Prints with its origin at the page margins, so printDocument1_PrintPage's canvas clip
        /// starts at the top-left margin.
        /// </summary>
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.ToolBarButton tlbtnprintpreview;
        private System.Windows.Forms.ToolBarButton tlbtnprint;
        private System.Windows.Forms.ToolBarButton tlbtnprintSet;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton tlbtnExit;
        private System.Windows.Forms.ToolBarButton tlbtnSaves;
        private System.Windows.Forms.ToolBarButton tlbtnhand;
        private System.Windows.Forms.ToolBarButton tlbtnreload;
        private System.Windows.Forms.ToolBarButton tlbtnSaveExplain;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton tlbtnCutFrame;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panelView;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: Save, Save As, Copy and Cut start hidden, mainView starts with an
        /// identity ViewMatrix and is anchored on all sides inside panelView, and the form's KeyUp
        /// goes to frmMain_KeyUp. panelView is added first so its Fill dock takes the space left
        /// after the two toolbars and the status bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            System.Drawing.Drawing2D.Matrix matrix1 = new System.Drawing.Drawing2D.Matrix();
            this.GE_toolBar1 = new System.Windows.Forms.ToolBar();
            this.tlbtnreload = new System.Windows.Forms.ToolBarButton();
            this.tlbtnSaveExplain = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.tlBtnNew = new System.Windows.Forms.ToolBarButton();
            this.tlBtnOpen = new System.Windows.Forms.ToolBarButton();
            this.tlBtnSave = new System.Windows.Forms.ToolBarButton();
            this.tlbtnSaves = new System.Windows.Forms.ToolBarButton();
            this.sp1 = new System.Windows.Forms.ToolBarButton();
            this.tlBtnSelect = new System.Windows.Forms.ToolBarButton();
            this.tlBtnCopy = new System.Windows.Forms.ToolBarButton();
            this.tlBtnCut = new System.Windows.Forms.ToolBarButton();
            this.sp2 = new System.Windows.Forms.ToolBarButton();
            this.tlBtnUndo = new System.Windows.Forms.ToolBarButton();
            this.tlBtnRedo = new System.Windows.Forms.ToolBarButton();
            this.sp5 = new System.Windows.Forms.ToolBarButton();
            this.tlBtnFont = new System.Windows.Forms.ToolBarButton();
            this.tlBtnColor = new System.Windows.Forms.ToolBarButton();
            this.tlBtnPenWidth = new System.Windows.Forms.ToolBarButton();
            this.muPenWidth = new System.Windows.Forms.ContextMenu();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.tlbtnprintpreview = new System.Windows.Forms.ToolBarButton();
            this.tlbtnprint = new System.Windows.Forms.ToolBarButton();
            this.tlbtnprintSet = new System.Windows.Forms.ToolBarButton();
            this.GE_imageList = new System.Windows.Forms.ImageList(this.components);
            this.GE_statusBar = new System.Windows.Forms.StatusBar();
            this.sbPanelTip = new System.Windows.Forms.StatusBarPanel();
            this.sbPanelFont = new System.Windows.Forms.StatusBarPanel();
            this.sbPanelViewScale = new System.Windows.Forms.StatusBarPanel();
            this.sbPanelMousePos = new System.Windows.Forms.StatusBarPanel();
            this.GE_toolBar = new System.Windows.Forms.ToolBar();
            this.tlBtnErase = new System.Windows.Forms.ToolBarButton();
            this.sep2 = new System.Windows.Forms.ToolBarButton();
            this.tlBtnFreehand = new System.Windows.Forms.ToolBarButton();
            this.tlBtnLine = new System.Windows.Forms.ToolBarButton();
            this.tlBtnArrow = new System.Windows.Forms.ToolBarButton();
            this.tlBtnLines = new System.Windows.Forms.ToolBarButton();
            this.tlBtnFrameRect = new System.Windows.Forms.ToolBarButton();
            this.tlBtnFillRect = new System.Windows.Forms.ToolBarButton();
            this.tlBtnFrameEllipse = new System.Windows.Forms.ToolBarButton();
            this.tlBtnFillEllipse = new System.Windows.Forms.ToolBarButton();
            this.tlBtnImage = new System.Windows.Forms.ToolBarButton();
            this.tlBtnText = new System.Windows.Forms.ToolBarButton();
            this.sep3 = new System.Windows.Forms.ToolBarButton();
            this.tlBtnZoomIn = new System.Windows.Forms.ToolBarButton();
            this.tlBtnZoomOut = new System.Windows.Forms.ToolBarButton();
            this.tlbtnhand = new System.Windows.Forms.ToolBarButton();
            this.tlBtnZoomResume = new System.Windows.Forms.ToolBarButton();
            this.tlbtnCutFrame = new System.Windows.Forms.ToolBarButton();
            this.sep4 = new System.Windows.Forms.ToolBarButton();
            this.tlbtnExit = new System.Windows.Forms.ToolBarButton();
            this.cmsCanvasMenuItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelView = new System.Windows.Forms.Panel();
            this.mainView = new MainView();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelFont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelViewScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelMousePos)).BeginInit();
            this.panelView.SuspendLayout();
            this.SuspendLayout();
            // 
            // GE_toolBar1
            // 
            this.GE_toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.GE_toolBar1.AutoSize = false;
            this.GE_toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tlbtnreload,
            this.tlbtnSaveExplain,
            this.toolBarButton2,
            this.tlBtnNew,
            this.tlBtnOpen,
            this.tlBtnSave,
            this.tlbtnSaves,
            this.sp1,
            this.tlBtnSelect,
            this.tlBtnCopy,
            this.tlBtnCut,
            this.sp2,
            this.tlBtnUndo,
            this.tlBtnRedo,
            this.sp5,
            this.tlBtnFont,
            this.tlBtnColor,
            this.tlBtnPenWidth,
            this.toolBarButton1,
            this.tlbtnprintpreview,
            this.tlbtnprint,
            this.tlbtnprintSet});
            this.GE_toolBar1.DropDownArrows = true;
            this.GE_toolBar1.ImageList = this.GE_imageList;
            this.GE_toolBar1.Location = new System.Drawing.Point(0, 0);
            this.GE_toolBar1.Name = "GE_toolBar1";
            this.GE_toolBar1.ShowToolTips = true;
            this.GE_toolBar1.Size = new System.Drawing.Size(834, 32);
            this.GE_toolBar1.TabIndex = 1;
            this.GE_toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.GE_toolBar1_ButtonClick);
            // 
            // tlbtnreload
            // 
            this.tlbtnreload.ImageIndex = 49;
            this.tlbtnreload.Name = "tlbtnreload";
            this.tlbtnreload.ToolTipText = "重置 开始新的绘制";
            // 
            // tlbtnSaveExplain
            // 
            this.tlbtnSaveExplain.ImageIndex = 50;
            this.tlbtnSaveExplain.Name = "tlbtnSaveExplain";
            this.tlbtnSaveExplain.ToolTipText = "保存绘制完成的说明图片";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Name = "toolBarButton2";
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlBtnNew
            // 
            this.tlBtnNew.ImageIndex = 32;
            this.tlBtnNew.Name = "tlBtnNew";
            this.tlBtnNew.ToolTipText = "新建文件";
            // 
            // tlBtnOpen
            // 
            this.tlBtnOpen.ImageIndex = 20;
            this.tlBtnOpen.Name = "tlBtnOpen";
            this.tlBtnOpen.ToolTipText = "打开图像";
            // 
            // tlBtnSave
            // 
            this.tlBtnSave.ImageIndex = 17;
            this.tlBtnSave.Name = "tlBtnSave";
            this.tlBtnSave.ToolTipText = "保存";
            this.tlBtnSave.Visible = false;
            // 
            // tlbtnSaves
            // 
            this.tlbtnSaves.ImageIndex = 47;
            this.tlbtnSaves.Name = "tlbtnSaves";
            this.tlbtnSaves.ToolTipText = "另存为";
            this.tlbtnSaves.Visible = false;
            // 
            // sp1
            // 
            this.sp1.Name = "sp1";
            this.sp1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlBtnSelect
            // 
            this.tlBtnSelect.ImageIndex = 42;
            this.tlBtnSelect.Name = "tlBtnSelect";
            this.tlBtnSelect.ToolTipText = "选择";
            // 
            // tlBtnCopy
            // 
            this.tlBtnCopy.ImageIndex = 30;
            this.tlBtnCopy.Name = "tlBtnCopy";
            this.tlBtnCopy.ToolTipText = "复制";
            this.tlBtnCopy.Visible = false;
            // 
            // tlBtnCut
            // 
            this.tlBtnCut.ImageIndex = 31;
            this.tlBtnCut.Name = "tlBtnCut";
            this.tlBtnCut.ToolTipText = "剪切";
            this.tlBtnCut.Visible = false;
            // 
            // sp2
            // 
            this.sp2.Name = "sp2";
            this.sp2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlBtnUndo
            // 
            this.tlBtnUndo.ImageIndex = 25;
            this.tlBtnUndo.Name = "tlBtnUndo";
            this.tlBtnUndo.ToolTipText = "撤销";
            // 
            // tlBtnRedo
            // 
            this.tlBtnRedo.ImageIndex = 26;
            this.tlBtnRedo.Name = "tlBtnRedo";
            this.tlBtnRedo.ToolTipText = "恢复";
            // 
            // sp5
            // 
            this.sp5.Name = "sp5";
            this.sp5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlBtnFont
            // 
            this.tlBtnFont.ImageIndex = 46;
            this.tlBtnFont.Name = "tlBtnFont";
            this.tlBtnFont.ToolTipText = "字体设置";
            // 
            // tlBtnColor
            // 
            this.tlBtnColor.ImageIndex = 23;
            this.tlBtnColor.Name = "tlBtnColor";
            this.tlBtnColor.ToolTipText = "画笔和字体颜色";
            // 
            // tlBtnPenWidth
            // 
            this.tlBtnPenWidth.DropDownMenu = this.muPenWidth;
            this.tlBtnPenWidth.ImageIndex = 12;
            this.tlBtnPenWidth.Name = "tlBtnPenWidth";
            this.tlBtnPenWidth.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.tlBtnPenWidth.ToolTipText = "画笔大小";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlbtnprintpreview
            // 
            this.tlbtnprintpreview.ImageIndex = 29;
            this.tlbtnprintpreview.Name = "tlbtnprintpreview";
            this.tlbtnprintpreview.ToolTipText = "打印预览";
            // 
            // tlbtnprint
            // 
            this.tlbtnprint.ImageIndex = 28;
            this.tlbtnprint.Name = "tlbtnprint";
            this.tlbtnprint.ToolTipText = "打印";
            // 
            // tlbtnprintSet
            // 
            this.tlbtnprintSet.ImageIndex = 27;
            this.tlbtnprintSet.Name = "tlbtnprintSet";
            this.tlbtnprintSet.ToolTipText = "打印页面设置";
            // 
            // GE_imageList
            // 
            this.GE_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("GE_imageList.ImageStream")));
            this.GE_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.GE_imageList.Images.SetKeyName(0, "");
            this.GE_imageList.Images.SetKeyName(1, "");
            this.GE_imageList.Images.SetKeyName(2, "");
            this.GE_imageList.Images.SetKeyName(3, "");
            this.GE_imageList.Images.SetKeyName(4, "");
            this.GE_imageList.Images.SetKeyName(5, "");
            this.GE_imageList.Images.SetKeyName(6, "");
            this.GE_imageList.Images.SetKeyName(7, "");
            this.GE_imageList.Images.SetKeyName(8, "");
            this.GE_imageList.Images.SetKeyName(9, "");
            this.GE_imageList.Images.SetKeyName(10, "");
            this.GE_imageList.Images.SetKeyName(11, "");
            this.GE_imageList.Images.SetKeyName(12, "");
            this.GE_imageList.Images.SetKeyName(13, "printpreview.png");
            this.GE_imageList.Images.SetKeyName(14, "Print.png");
            this.GE_imageList.Images.SetKeyName(15, "PrintSet.png");
            this.GE_imageList.Images.SetKeyName(16, "Exit.png");
            this.GE_imageList.Images.SetKeyName(17, "Save_128.png");
            this.GE_imageList.Images.SetKeyName(18, "new_256.png");
            this.GE_imageList.Images.SetKeyName(19, "imgae_767.png");
            this.GE_imageList.Images.SetKeyName(20, "Open.png");
            this.GE_imageList.Images.SetKeyName(21, "text_128.png");
            this.GE_imageList.Images.SetKeyName(22, "draw_256.png");
            this.GE_imageList.Images.SetKeyName(23, "color_128.png");
            this.GE_imageList.Images.SetKeyName(24, "textColor_128.png");
            this.GE_imageList.Images.SetKeyName(25, "l_128.png");
            this.GE_imageList.Images.SetKeyName(26, "r_128.png");
            this.GE_imageList.Images.SetKeyName(27, "pageSte_128.png");
            this.GE_imageList.Images.SetKeyName(28, "Print_128.png");
            this.GE_imageList.Images.SetKeyName(29, "printpreview2.png");
            this.GE_imageList.Images.SetKeyName(30, "new_128.png");
            this.GE_imageList.Images.SetKeyName(31, "cut_256.png");
            this.GE_imageList.Images.SetKeyName(32, "newFile_256.png");
            this.GE_imageList.Images.SetKeyName(33, "select_256.png");
            this.GE_imageList.Images.SetKeyName(34, "pencil_512.png");
            this.GE_imageList.Images.SetKeyName(35, "ellipse_512.png");
            this.GE_imageList.Images.SetKeyName(36, "JT.png");
            this.GE_imageList.Images.SetKeyName(37, "line.png");
            this.GE_imageList.Images.SetKeyName(38, "rec_512.png");
            this.GE_imageList.Images.SetKeyName(39, "recs.png");
            this.GE_imageList.Images.SetKeyName(40, "fillellipse_512.png");
            this.GE_imageList.Images.SetKeyName(41, "Zline.png");
            this.GE_imageList.Images.SetKeyName(42, "select2_128.png");
            this.GE_imageList.Images.SetKeyName(43, "201hf.png");
            this.GE_imageList.Images.SetKeyName(44, "Fd.png");
            this.GE_imageList.Images.SetKeyName(45, "SX.png");
            this.GE_imageList.Images.SetKeyName(46, "T_128.png");
            this.GE_imageList.Images.SetKeyName(47, "saves_64.png");
            this.GE_imageList.Images.SetKeyName(48, "hand_48.png");
            this.GE_imageList.Images.SetKeyName(49, "reload_128.png");
            this.GE_imageList.Images.SetKeyName(50, "S_256.png");
            this.GE_imageList.Images.SetKeyName(51, "cut_512.png");
            // 
            // GE_statusBar
            // 
            this.GE_statusBar.Location = new System.Drawing.Point(0, 539);
            this.GE_statusBar.Name = "GE_statusBar";
            this.GE_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.sbPanelTip,
            this.sbPanelFont,
            this.sbPanelViewScale,
            this.sbPanelMousePos});
            this.GE_statusBar.ShowPanels = true;
            this.GE_statusBar.Size = new System.Drawing.Size(834, 23);
            this.GE_statusBar.TabIndex = 6;
            // 
            // sbPanelTip
            // 
            this.sbPanelTip.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.sbPanelTip.Name = "sbPanelTip";
            this.sbPanelTip.Width = 407;
            // 
            // sbPanelFont
            // 
            this.sbPanelFont.Name = "sbPanelFont";
            this.sbPanelFont.Width = 150;
            // 
            // sbPanelViewScale
            // 
            this.sbPanelViewScale.Name = "sbPanelViewScale";
            this.sbPanelViewScale.Width = 160;
            // 
            // sbPanelMousePos
            // 
            this.sbPanelMousePos.Name = "sbPanelMousePos";
            // 
            // GE_toolBar
            // 
            this.GE_toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.GE_toolBar.AutoSize = false;
            this.GE_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tlBtnErase,
            this.sep2,
            this.tlBtnFreehand,
            this.tlBtnLine,
            this.tlBtnArrow,
            this.tlBtnLines,
            this.tlBtnFrameRect,
            this.tlBtnFillRect,
            this.tlBtnFrameEllipse,
            this.tlBtnFillEllipse,
            this.tlBtnImage,
            this.tlBtnText,
            this.sep3,
            this.tlBtnZoomIn,
            this.tlBtnZoomOut,
            this.tlbtnhand,
            this.tlBtnZoomResume,
            this.tlbtnCutFrame,
            this.sep4,
            this.tlbtnExit});
            this.GE_toolBar.DropDownArrows = true;
            this.GE_toolBar.ImageList = this.GE_imageList;
            this.GE_toolBar.Location = new System.Drawing.Point(0, 32);
            this.GE_toolBar.Name = "GE_toolBar";
            this.GE_toolBar.ShowToolTips = true;
            this.GE_toolBar.Size = new System.Drawing.Size(834, 32);
            this.GE_toolBar.TabIndex = 5;
            this.GE_toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.GE_toolBar_ButtonClick);
            // 
            // tlBtnErase
            // 
            this.tlBtnErase.ImageIndex = 22;
            this.tlBtnErase.Name = "tlBtnErase";
            this.tlBtnErase.ToolTipText = "橡皮擦";
            // 
            // sep2
            // 
            this.sep2.Name = "sep2";
            this.sep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlBtnFreehand
            // 
            this.tlBtnFreehand.ImageIndex = 34;
            this.tlBtnFreehand.Name = "tlBtnFreehand";
            this.tlBtnFreehand.ToolTipText = "铅笔 自由画线";
            // 
            // tlBtnLine
            // 
            this.tlBtnLine.ImageIndex = 37;
            this.tlBtnLine.Name = "tlBtnLine";
            this.tlBtnLine.ToolTipText = "画线 按住“Shift”画水平或垂直线条";
            // 
            // tlBtnArrow
            // 
            this.tlBtnArrow.ImageIndex = 36;
            this.tlBtnArrow.Name = "tlBtnArrow";
            this.tlBtnArrow.ToolTipText = "画箭头";
            // 
            // tlBtnLines
            // 
            this.tlBtnLines.ImageIndex = 41;
            this.tlBtnLines.Name = "tlBtnLines";
            this.tlBtnLines.ToolTipText = "画多段线";
            // 
            // tlBtnFrameRect
            // 
            this.tlBtnFrameRect.ImageIndex = 38;
            this.tlBtnFrameRect.Name = "tlBtnFrameRect";
            this.tlBtnFrameRect.ToolTipText = "画空心矩形";
            // 
            // tlBtnFillRect
            // 
            this.tlBtnFillRect.ImageIndex = 39;
            this.tlBtnFillRect.Name = "tlBtnFillRect";
            this.tlBtnFillRect.ToolTipText = "画实心矩形";
            // 
            // tlBtnFrameEllipse
            // 
            this.tlBtnFrameEllipse.ImageIndex = 35;
            this.tlBtnFrameEllipse.Name = "tlBtnFrameEllipse";
            this.tlBtnFrameEllipse.ToolTipText = "画空心矩形";
            // 
            // tlBtnFillEllipse
            // 
            this.tlBtnFillEllipse.ImageIndex = 40;
            this.tlBtnFillEllipse.Name = "tlBtnFillEllipse";
            this.tlBtnFillEllipse.ToolTipText = "画实心矩形";
            // 
            // tlBtnImage
            // 
            this.tlBtnImage.ImageIndex = 19;
            this.tlBtnImage.Name = "tlBtnImage";
            this.tlBtnImage.ToolTipText = "导入图像";
            // 
            // tlBtnText
            // 
            this.tlBtnText.ImageIndex = 21;
            this.tlBtnText.Name = "tlBtnText";
            this.tlBtnText.ToolTipText = "输入文字";
            // 
            // sep3
            // 
            this.sep3.Name = "sep3";
            this.sep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlBtnZoomIn
            // 
            this.tlBtnZoomIn.ImageIndex = 44;
            this.tlBtnZoomIn.Name = "tlBtnZoomIn";
            this.tlBtnZoomIn.ToolTipText = "放大视图";
            // 
            // tlBtnZoomOut
            // 
            this.tlBtnZoomOut.ImageIndex = 45;
            this.tlBtnZoomOut.Name = "tlBtnZoomOut";
            this.tlBtnZoomOut.ToolTipText = "缩小视图";
            // 
            // tlbtnhand
            // 
            this.tlbtnhand.ImageIndex = 48;
            this.tlbtnhand.Name = "tlbtnhand";
            this.tlbtnhand.ToolTipText = "移动视图";
            // 
            // tlBtnZoomResume
            // 
            this.tlBtnZoomResume.ImageIndex = 43;
            this.tlBtnZoomResume.Name = "tlBtnZoomResume";
            this.tlBtnZoomResume.ToolTipText = "显示全部";
            // 
            // tlbtnCutFrame
            // 
            this.tlbtnCutFrame.ImageIndex = 51;
            this.tlbtnCutFrame.Name = "tlbtnCutFrame";
            this.tlbtnCutFrame.ToolTipText = "根据输入的比例大小绘制裁剪框";
            // 
            // sep4
            // 
            this.sep4.Name = "sep4";
            this.sep4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tlbtnExit
            // 
            this.tlbtnExit.ImageIndex = 16;
            this.tlbtnExit.Name = "tlbtnExit";
            this.tlbtnExit.ToolTipText = "退出";
            // 
            // cmsCanvasMenuItem
            // 
            this.cmsCanvasMenuItem.Name = "contextMenuStrip1";
            this.cmsCanvasMenuItem.Size = new System.Drawing.Size(61, 4);
            this.cmsCanvasMenuItem.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // printDocument1
            // 
            this.printDocument1.OriginAtMargins = true;
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // pageSetupDialog1
            // 
            this.pageSetupDialog1.Document = this.printDocument1;
            this.pageSetupDialog1.MinMargins = new System.Drawing.Printing.Margins(0, 20, 0, 20);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // panelView
            // 
            this.panelView.BackColor = System.Drawing.Color.Lavender;
            this.panelView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelView.Controls.Add(this.mainView);
            this.panelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelView.Location = new System.Drawing.Point(0, 64);
            this.panelView.Name = "panelView";
            this.panelView.Size = new System.Drawing.Size(834, 475);
            this.panelView.TabIndex = 11;
            // 
            // mainView
            // 
            this.mainView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainView.BackColor = System.Drawing.Color.Lavender;
            this.mainView.ContextMenuStrip = this.cmsCanvasMenuItem;
            this.mainView.Location = new System.Drawing.Point(11, 0);
            this.mainView.Name = "mainView";
            this.mainView.Size = new System.Drawing.Size(822, 475);
            this.mainView.TabIndex = 7;
            this.mainView.ViewMatrix = matrix1;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(834, 562);
            this.Controls.Add(this.panelView);
            this.Controls.Add(this.GE_statusBar);
            this.Controls.Add(this.GE_toolBar);
            this.Controls.Add(this.GE_toolBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmMain";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelFont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelViewScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelMousePos)).EndInit();
            this.panelView.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
