/*
 * Keeps one tool per GraDrawType and tracks which one is active, as a lazily created single
 * instance. Tools are registered through AddDrawTool, which also links each tool back to the
 * manager. SetActiveTool switches between tools by flipping their IsActive flags.
 */
using System;
using System.Collections;

namespace GraEditor.DrawTools
{
    public class GraDrawToolMgr
    {
        private static GraDrawToolMgr instance;

        private Hashtable toolMap;

        private GraDrawTool activeDrawTool;

        protected GraDrawToolMgr()
        {
            toolMap = new Hashtable();
        }

        public static GraDrawToolMgr Instance
        {
            get
            {
                if (instance == null)
                    instance = new GraDrawToolMgr();
                return instance;
            }
        }

        public GraDrawTool this[GraDrawType t]
        {
            set
            {
                toolMap[t] = value;
            }
            get
            {
                // Returns null for a type with no registered tool.
                return toolMap[t] as GraDrawTool;
            }
        }

        public void AddDrawTool(GraDrawTool drawTool)
        {
            if (drawTool == null) return;
            // Links the tool back to this manager; the indexer setter does not do this.
            drawTool.DrawToolMgr = this;
            // A second tool with the same Type replaces the first.
            toolMap[drawTool.Type] = drawTool;
        }


        public GraDrawTool ActiveDrawTool
        {
            get { return activeDrawTool; }
        }

        public void SetActiveTool(GraDrawType t) 
        {
            GraDrawTool drawTool = this[t];

            // Choosing the already active tool again toggles it off and leaves no tool active.
            if (activeDrawTool == drawTool)
            {
                activeDrawTool.IsActive = false;
                activeDrawTool = null;
                return;
            }

            // The old tool is deactivated before the new one is activated, so its saved cursor is
            // restored before the new tool saves the view cursor.
            if (activeDrawTool != null)
                activeDrawTool.IsActive = false;

            activeDrawTool = drawTool;
            activeDrawTool.IsActive = true;


        }
    }
}
