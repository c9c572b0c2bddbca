/*
 * Gives a test its own empty folder under the system temp path and makes it the current directory.
 * Pictures of one colour are written there and pixels read back. Dispose restores the earlier
 * directory and deletes the folder with everything in it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace GraEditor.Tests
{
    /// <summary>
    /// A fresh working folder for one test, made the current directory until disposed.
    /// </summary>
    sealed class TempDir : IDisposable
    {
        /// <summary>
        /// Captured when the field initializer runs, before the constructor changes the directory.
        /// </summary>
        private string oldDir = Environment.CurrentDirectory;

        public TempDir()
        {
            // A new GUID in "N" form, 32 hex digits with no dashes, keeps each test's folder
            // apart.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "GraEditorTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            Environment.CurrentDirectory = Path;
        }

        public string Path { get; private set; }

        /// <summary>
        /// Writes a picture of one colour and returns its full path.
        /// </summary>
        public string Picture(string name, int width, int height, Color color)
        {
            string file = System.IO.Path.Combine(Path, name);
            // Creates any subfolders given in name, such as "Explain/a.png".
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            using (Bitmap b = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(color);
                // Always saved as PNG, whatever extension name has.
                b.Save(file, ImageFormat.Png);
            }
            return file;
        }

        public static Color PixelOf(string file, int x, int y)
        {
            using (Bitmap b = new Bitmap(file))
                return b.GetPixel(x, y);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDir;
            Directory.Delete(Path, true);
        }
    }
}
