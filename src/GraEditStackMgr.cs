/*
 * A lazily created single instance that moves elements between the canvas element list and its own
 * redo list. Each move takes the last element of the source and appends it to the target, so Undo
 * and Redo act as two stacks. Every real move marks the canvas modified and redraws it. Clear only
 * empties the redo list.
 */
using System.Collections;

namespace GraEditor
{
    /// <summary>
    /// Undo takes the last element off the canvas onto the redo list; Redo puts it back.
    /// </summary>
    public class GraEditStackMgr
    {
        private static GraEditStackMgr instance;

        private ArrayList graRedoList;

        protected GraEditStackMgr()
        {
            graRedoList = new ArrayList();
        }

        public static GraEditStackMgr Instance
        {
            get
            {
                if (instance == null)
                    instance = new GraEditStackMgr();
                return instance;
            }
        }

        public ArrayList GraRedoList
        {
            get { return graRedoList; }
        }

        public void Undo()
        {
            Move(Canvas.Instance.GraList, graRedoList);
        }

        public void Redo()
        {
            Move(graRedoList, Canvas.Instance.GraList);
        }

        public void Clear()
        {
            graRedoList.Clear();
        }

        private void Move(ArrayList from, ArrayList to)
        {
            // An empty source is a no-op and leaves IsModified unchanged.
            if (from.Count == 0) return;
            to.Add(from[from.Count - 1]);
            from.RemoveAt(from.Count - 1);
            Canvas.Instance.IsModified = true;
            Canvas.Instance.Update();
        }
    }
}
