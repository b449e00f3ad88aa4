using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using DrawTools;
using Xunit;

namespace CaldeLio.Tests
{
    /// <summary>
    /// Scene pages driven from MainForm: the tools, the pointer, keys, zoom and the page's save and load (issue 7).
    /// </summary>
    public class DrawPageTests : IDisposable
    {
        readonly MeetNode meet;
        readonly System.Collections.Generic.List<PageDrawFrom> pages = new System.Collections.Generic.List<PageDrawFrom>();

        public DrawPageTests()
        {
            // Behind the licence: a valid licence hands over its role list.
            Role.SelfRole.getInstance().RoleString = string.Join("/", Enum.GetValues(typeof(Role.MenuRole)).Cast<int>()) + "/";
            Common.CurrentOperationMode = "PROJECT";
            Utility.CreateTmpDirectory();
            meet = new MeetNode();
            meet.TitleName = "draw" + Guid.NewGuid().ToString("N");
            meet.Sqlite.CreateNewDataBase();
            RootNodeSingle.GetInstance().ListNodeAdd(meet);
            RootNodeSingle.GetInstance().CurMeet = meet;
        }

        public void Dispose()
        {
            RootNodeSingle.GetInstance().ListNodeRemove(meet.TitleName);
            pages.ForEach(p => p.Dispose());
        }

        PageDrawFrom NewPage()
        {
            var page = new PageDrawFrom(null, meet);
            page.PageId = 1;
            page.TitleName = "p1";
            meet.ListNodeAdd(page);
            pages.Add(page);
            page.Show();
            Application.DoEvents();
            return page;
        }


        static void Mouse(DrawArea area, string what, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(area, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        static void Drag(DrawArea area, int x0, int y0, int x1, int y1)
        {
            Mouse(area, "Down", x0, y0);
            Mouse(area, "Move", (x0 + x1) / 2, (y0 + y1) / 2);
            Mouse(area, "Move", x1, y1);
            Mouse(area, "Up", x1, y1);
        }

        [Fact]
        public void PlaceSeats_WithThePencilTool_NumbersThemAndUndoRemovesTheLast()
        {
            var page = NewPage();
            var area = page.drawArea;
            area.ActiveTool = DrawArea.DrawToolType.Rectangle;
            Mouse(area, "Down", 100, 100);
            Mouse(area, "Up", 100, 100);
            area.ActiveTool = DrawArea.DrawToolType.Rectangle;
            Mouse(area, "Down", 200, 100);
            Mouse(area, "Up", 200, 100);
            var list = area.drawAreaDoc.GraphicsList;
            Assert.Equal(2, list.Count);
            Assert.Equal(new[] { 2, 1 }, new[] { list[0].MicID, list[1].MicID });
            Assert.Equal(new PointF(200, 100), list[0].GetPoint);
            Assert.Equal(DrawArea.DrawToolType.Pointer, area.ActiveTool);
            Assert.Equal(2, page.GetUnitTotal());
            area.Undo();
            Assert.Equal(1, list.Count);
            area.Redo();
            Assert.Equal(2, list.Count);
        }
    }
}
