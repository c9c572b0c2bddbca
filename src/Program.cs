using System;
using System.IO;
using System.Windows.Forms;

namespace GraEditor
{
    static class Program
    {
        /// <summary>
        /// With a picture path the program also plays the host's part: the explain picture goes to
        /// "Explain/", and a second path is an explain picture made before, opened to go on with.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(CreateMainForm(args));
        }

        internal static frmMain CreateMainForm(string[] args)
        {
            frmMain fm = new frmMain();
            if (args.Length == 0)
                return fm;

            fm.SourceBitmapFilePath = args[0];
            fm.SourceBitmapFileName = Path.GetFileName(args[0]);
            fm.EplainBitmapFilePath = "Explain/" + fm.SourceBitmapFileName;
            fm.EplainBitmapSaved += delegate(frmMain.EventExplainSaved e) { Console.WriteLine(e.FilePath); };
            if (args.Length > 1)
            {
                fm.EplainBitmapFilePath = args[1];
                fm.OpenEplainBitmapFilePath();
            }
            else
                fm.OpenSourceBitmap();
            return fm;
        }
    }
}
