using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GraEditor.Tests
{
    /// <summary>
    /// Runs every test on one UI thread with its own message loop, starts the program as Program
    /// does, and answers, in order, the modal dialogs that a test expects; any other dialog fails
    /// the test.
    /// </summary>
    static class Ui
    {
        private static Control host;
        private static Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private static HashSet<Form> answered = new HashSet<Form>();
        private static Exception dialogError;
        private static System.Windows.Forms.Timer timer;

        public static void Run(Action test)
        {
            if (host == null)
            {
                // Mono's file dialog falls back to the desktop folder and refuses any file while
                // that folder is missing.
                System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    host = new Control();
                    host.CreateControl();
                    ready.Set();
                    Application.Run();
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                ready.WaitOne();
            }
            Exception error = null;
            host.Invoke(new MethodInvoker(() =>
            {
                dialogError = null;
                StartAnswering();
                try { test(); }
                catch (Exception ex) { error = ex; }
                timer.Dispose();
                if (answers.Count > 0)
                    error = error ?? new Exception("an expected dialog was never shown");
                answers.Clear();
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    f.Dispose();
            }));
            if (dialogError != null) ExceptionDispatchInfo.Capture(dialogError).Throw();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Mono does not tick a timer again while its tick runs, so each dialog gets a fresh timer
        /// that can answer the dialogs opened from inside it.
        /// </summary>
        private static void StartAnswering()
        {
            timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += AnswerDialog;
            timer.Start();
        }

        private static void AnswerDialog(object sender, EventArgs e)
        {
            // Mono's own progress window while a document prints needs no answer.
            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && !answered.Contains(x) && x.GetType().Name != "PrintingDialog");
            if (f == null) return;
            answered.Add(f);
            f.VisibleChanged += (s, e2) => answered.Remove(f);
            ((System.Windows.Forms.Timer)sender).Dispose();
            StartAnswering();
            try
            {
                if (answers.Count == 0)
                    throw new Exception("unexpected dialog: " + f.Text + " " + Get<string>(f, "msgbox_text"));
                answers.Dequeue()(f);
            }
            catch (Exception ex)
            {
                dialogError = dialogError ?? ex;
            }
            if (dialogError != null)
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(x => x.Modal))
                    open.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The next modal dialog to open is handed to answer, which must close it.
        /// </summary>
        public static void Answer(Action<Form> answer)
        {
            answers.Enqueue(answer);
        }

        public static frmMain Start(params string[] args)
        {
            // The drawing settings are a singleton that outlives the window; a program starts red,
            // in 宋体 30.
            DrawTools.DrawEnvMgr.Instance.Color = Color.Red;
            DrawTools.DrawEnvMgr.Instance.Font = new Font("宋体", 30);
            frmMain fm = Program.CreateMainForm(args);
            fm.Show();
            return fm;
        }

        /// <summary>
        /// Leaves fit mode and shows the canvas at 100%, so view points are canvas points.
        /// </summary>
        public static frmMain Start100(params string[] args)
        {
            frmMain fm = Start(args);
            fm.GetType().GetField("isZoomResume", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fm, false);
            fm.CanvasMainView.ViewMatrix.Reset();
            fm.CanvasMainView.ScaleView(1f);
            return fm;
        }

        public static void Click(frmMain fm, string button)
        {
            ToolBarButton btn = Get<ToolBarButton>(fm, button);
            Call(btn.Parent, "OnButtonClick", new ToolBarButtonClickEventArgs(btn));
        }

        public static void Menu(frmMain fm, string text)
        {
            Get<ContextMenuStrip>(fm, "cmsCanvasMenuItem").Items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick();
        }

        public static void Key(frmMain fm, Keys keys)
        {
            Call(fm.CanvasMainView, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(keys));
        }

        public static void Mouse(Control c, string what, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            Call(c, "OnMouse" + what, new MouseEventArgs(button, 1, x, y, 0));
        }

        /// <summary>
        /// Presses at the first point, moves through the others and releases at the last.
        /// </summary>
        public static void Drag(Control c, params int[] xy)
        {
            Mouse(c, "Down", xy[0], xy[1]);
            for (int i = 2; i < xy.Length; i += 2)
                Mouse(c, "Move", xy[i], xy[i + 1]);
            Mouse(c, "Up", xy[xy.Length - 2], xy[xy.Length - 1]);
        }

        public static Color Pixel(int x, int y)
        {
            using (Bitmap b = Canvas.Instance.GetNewBitmap())
            {
                return b.GetPixel(x, y);
            }
        }

        public static void Press(Form f, string text)
        {
            All<Button>(f).First(b => b.Text == text).PerformClick();
        }

        /// <summary>
        /// Mono's file dialog: the second combo box holds the file name; no path cancels. It is given a second to
        /// make its thumbnails, since closing it while it does hangs Mono.
        /// </summary>
        public static void ChooseFile(Form f, string path)
        {
            Settle(() => false);
            if (path == null)
            {
                Press(f, "Cancel");
                return;
            }
            f.Controls.OfType<ComboBox>().ElementAt(1).Text = path;
            f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }

        /// <summary>
        /// Lets the dialogs do their work until done, or for a second.
        /// </summary>
        public static void Settle(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(1);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static IEnumerable<T> All<T>(Control c)
        {
            foreach (Control k in c.Controls)
            {
                if (k is T) yield return (T)(object)k;
                foreach (T t in All<T>(k)) yield return t;
            }
        }

        public static T Get<T>(object o, string field)
        {
            FieldInfo info = o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return info == null ? default(T) : (T)info.GetValue(o);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);
        }
    }
}
