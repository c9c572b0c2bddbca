using System;
using System.Collections;

namespace DrawVectorShapes
{
    /// <summary>
    /// Hands the crop ratio list on to whoever keeps it.
    /// </summary>
    public class EventSaveCutSize : EventArgs
    {
        private SortedList sizelist;

        public SortedList Sizelist
        {
            get { return sizelist; }
            set { sizelist = value; }
        }
    }
}
