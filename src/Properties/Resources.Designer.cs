using System.Drawing;
using System.Resources;

namespace GraEditor.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("GraEditor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap pen
        {
            get { return (Bitmap)ResourceManager.GetObject("pen"); }
        }
    }
}
