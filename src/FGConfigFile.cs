/*
 * Keeps the visibility of the two toolbars in GraEditor.cfg in the program's base folder. Both
 * toolbar properties must be set before either method runs. LoadToolbarVisible hides a bar only
 * when the file has an exact "…=False" line. SaveToolbarVisible overwrites the file with one line
 * per bar, using the bool's text.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace GraEditor
{
    /// <summary>
    /// Keeps which toolbars are shown in a plain text file beside the program; with no file both
    /// are shown.
    /// </summary>
    public static class FGConfigFile
    {
        private static string configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GraEditor.cfg");

        private static ToolBar mainToolbar;

        private static ToolBar drawToolbar;

        public static ToolBar MainToolbar
        {
            set { mainToolbar = value; }
        }

        public static ToolBar DrawToolbar
        {
            set { drawToolbar = value; }
        }

        public static void LoadToolbarVisible()
        {
            string[] lines = File.Exists(configFilePath) ? File.ReadAllLines(configFilePath) : new string[0];
            // A missing file, an empty file, other casing or any other text leaves the bar
            // visible.
            mainToolbar.Visible = Array.IndexOf(lines, "MainToolbar=False") < 0;
            drawToolbar.Visible = Array.IndexOf(lines, "DrawToolbar=False") < 0;
        }

        public static void SaveToolbarVisible()
        {
            File.WriteAllLines(configFilePath, new string[] { "MainToolbar=" + mainToolbar.Visible, "DrawToolbar=" + drawToolbar.Visible });
        }
    }
}
