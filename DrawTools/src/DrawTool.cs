/*
 * Maps a tool id string to a new tool object, so each switch of tool gets a separate instance with
 * its own state, such as the zoom tool's selection points. Ids are matched exactly, with case.
 */
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DrawTools
{
	// DrawTool class is holding the factory methods and application
	// persistent settings
	static public class DrawTool
	{
        // Factory method to create new instances of Tools.
        static public ToolObject NewTool(string id)
        {
            switch (id)
            {
                case "penCircle":
                    return new ToolEllipse();
                case "penRectangle":
                    return new ToolRectangle();
                case "penLine":
                    return new ToolLine();
                case "penText":
                    return new ToolText();
                case "penTextDynamic":
                    return new ToolTextDynamic();
                case "penZoomRect":
                    return new ToolZoomSelection();
                case "penTitle":
                    return new ToolTitle();
                case "penBeepBtn":
                    return new ToolBeepBtn();
                case "penVolume":
                    return new ToolVolume();
            }
            // Any id not listed falls through to null, so callers must check the result before
            // use.
            return null;
        }
	}
}
