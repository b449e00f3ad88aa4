/*
 * Drives document pages (BrowseFile with its ImageCombineViewer) the way a user would. Toolbar
 * items are found by their translated text, and mouse and key events are raised by calling the
 * protected On... methods through reflection. Modal windows are answered through Modal.Answer.
 * MakePdf writes a small valid PDF to the temp folder, so the tests need no fixture files. The
 * constructor grants every menu role and makes a fresh meeting the root singleton's only node and
 * current meeting; Dispose clears both and disposes the 800x600 window that ShowPage docks pages
 * into.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using PdfFile;
using PdfFile.Draws;
using Xunit;

namespace CaldeLio.Tests
{
    /// <summary>
    /// Document pages: BrowseFile hosting ImageCombineViewer over a PDF rendered by PDFium.
    /// </summary>
    public class PdfFileTests : IDisposable
    {
        readonly MeetNode meet;
        readonly Form host = new Form { Size = new Size(800, 600) };

        public PdfFileTests()
        {
            Role.SelfRole.getInstance().RoleString = string.Join("/", Enum.GetValues(typeof(Role.MenuRole)).Cast<int>());
            meet = new MeetNode { TitleName = "pdf-test-meet" };
            RootNodeSingle.GetInstance().ListNodes.Clear();
            RootNodeSingle.GetInstance().ListNodeAdd(meet);
            RootNodeSingle.GetInstance().CurMeet = meet;
        }

        public void Dispose()
        {
            host.Dispose();
            RootNodeSingle.GetInstance().ListNodes.Clear();
            RootNodeSingle.GetInstance().CurMeet = null;
        }

        /// <summary>A hand-written PDF of A4 pages, each with "Page n" and a frame 50pt inside the edge.</summary>
        static string MakePdf(int pages)
        {
            // offsets holds the byte position of each object for the xref table.
            var pdf = new MemoryStream();
            var offsets = new System.Collections.Generic.List<long>();
            Action<string> w = s => { var b = Encoding.ASCII.GetBytes(s); pdf.Write(b, 0, b.Length); };
            // The offset is added before writing, so objects are numbered from 1 in the order
            // written. The layout is 1 catalog, 2 page tree, 3 font, then page 4+2i with contents
            // 5+2i; three pages give pages 4, 6, 8 and contents 5, 7, 9.
            Action<string> obj = s => { offsets.Add(pdf.Position); w((offsets.Count) + " 0 obj" + s + "endobj\n"); };
            w("%PDF-1.4\n");
            obj("<</Type/Catalog/Pages 2 0 R>>");
            obj("<</Type/Pages/Count " + pages + "/Kids[" + string.Concat(Enumerable.Range(0, pages).Select(i => (4 + 2 * i) + " 0 R ")) + "]>>");
            obj("<</Type/Font/Subtype/Type1/BaseFont/Helvetica>>");
            for (int i = 0; i < pages; i++)
            {
                // Draws "Page n" in 48pt Helvetica and strokes a rectangle at 50,50 sized 495x742,
                // which is A4 (595x842) less 50pt on each side.
                string c = "BT /F1 48 Tf 100 600 Td (Page " + (i + 1) + ") Tj ET 50 50 495 742 re S";
                obj("<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]/Resources<</Font<</F1 3 0 R>>>>/Contents " + (5 + 2 * i) + " 0 R>>");
                // c.Length equals the byte count because the content is pure ASCII.
                obj("<</Length " + c.Length + ">>stream\n" + c + "\nendstream ");
            }
            long xref = pdf.Position;
            // The xref starts with the free entry for object 0, followed by each offset padded to
            // ten digits. Size is the object count plus that entry.
            w("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => o.ToString("D10") + " 00000 n \n")));
            w("trailer<</Size " + (offsets.Count + 1) + "/Root 1 0 R>>\nstartxref\n" + xref + "\n%%EOF\n");
            // The name depends only on the page count, so same-size documents overwrite each
            // other; it also yields the "caldelio-2p" title checked after reload.
            string path = Path.Combine(Path.GetTempPath(), "caldelio-" + pages + "p.pdf");
            File.WriteAllBytes(path, pdf.ToArray());
            return path;
        }

        /// <summary>A document page of a 3-page PDF, shown (like a docked page) in an 800x600 window.</summary>
        BrowseFile ShowPage(BrowseFile page = null)
        {
            // With no page given, a new 3-page document is loaded; the save test passes in a page
            // it has reloaded.
            if (page == null)
            {
                page = new BrowseFile();
                Assert.True(page.LoadFile(MakePdf(3)));
            }
            // A Form can be added as a child control only once TopLevel is false.
            page.TopLevel = false;
            page.Dock = DockStyle.Fill;
            host.Controls.Add(page);
            page.Show();
            host.Show();
            // Lets layout and painting run before the test inspects the viewer.
            Application.DoEvents();
            return page;
        }

        static void Click(BrowseFile page, string key)
        {
            // Matches the item's text against LanguageHelper.get(key), so lookup follows the
            // current language. Single fails unless there is one toolbar and one such item.
            page.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == LanguageHelper.get(key)).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Raises a mouse event on the control as the window system would.</summary>
        static void Mouse(Control c, string what, MouseButtons button, int x, int y, int delta = 0)
        {
            // Click count is 1; delta matters only for MouseWheel.
            typeof(Control).GetMethod("On" + what, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(button, 1, x, y, delta) });
        }

        static void Drag(ImageCombineViewer v, params Point[] points)
        {
            // Down at the first point, a move through each later point, and up at the last. A
            // single point makes a click with no move.
            Mouse(v.pictureBox1, "MouseDown", MouseButtons.Left, points[0].X, points[0].Y);
            foreach (Point p in points.Skip(1))
                Mouse(v.pictureBox1, "MouseMove", MouseButtons.Left, p.X, p.Y);
            Point last = points.Last();
            Mouse(v.pictureBox1, "MouseUp", MouseButtons.Left, last.X, last.Y);
        }

        /// <summary>Dark pixels inside the first page, away from the frame the viewer draws round it.</summary>
        static int DarkPixelsOnFirstPage(ImageCombineViewer v)
        {
            var box = v.pictureBox1;
            using (var bmp = new Bitmap(box.Width, box.Height))
            {
                box.DrawToBitmap(bmp, new Rectangle(0, 0, box.Width, box.Height));
                int dark = 0;
                // Samples every second pixel, 10 px in from the edges of the smaller of page and
                // box, and counts those with brightness under 0.3.
                for (int x = 10; x < Math.Min(v.PageWidth, box.Width) - 10; x += 2)
                    for (int y = 10; y < Math.Min(v.PageHeight, box.Height) - 10; y += 2)
                        if (bmp.GetPixel(x, y).GetBrightness() < 0.3f)
                            dark++;
                return dark;
            }
        }

        /// <summary>Does what the user would do in the modal window of the given type once it opens.</summary>
        static IDisposable WhenOpens(string formType, Action<Form> act)
        {
            // Matches the end of the full type name, so callers need not give the namespace.
            return Modal.Answer(f => f.GetType().FullName.EndsWith(formType), act);
        }

        [Fact]
        public void ImportDocument_FromTheMeetingExplorer_AddsAPageShowingThePdfPages()
        {
            string pdf = MakePdf(3);
            var main = new MainForm();
            // The explorer's "import document" asks for a file: answer the file dialog.
            using (WhenOpens("DialogForm", dialog =>
            {
                // Picks the editable combo box of exactly type ComboBox, not a subclass, types the
                // PDF path into it and accepts the dialog.
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = pdf;
                dialog.AcceptButton.PerformClick();
            }))
            try
            {
                // Creating the page opens the file dialog that the handler above answers.
                var page = (BrowseFile)main.CreateNewDigFrm(meet, EPageType.WORDPDF_PAGE);
                Application.DoEvents();
                Assert.Contains(page, meet.ListNodes);
                Assert.Equal(EPageType.WORDPDF_PAGE, page.PageType);
                Assert.Equal(3, page.Viewer.Pages);
                Assert.True(DarkPixelsOnFirstPage(page.Viewer) > 50);
            }
            finally
            {
                main.Dispose();
            }
        }

        [Fact]
        public void AFileThatIsNoPdf_IsRefusedWithAMessage()
        {
            // A .pdf name over plain text: LoadFile must return false, show a message and leave
            // zero pages.
            string path = Path.Combine(Path.GetTempPath(), "caldelio-not-a.pdf");
            File.WriteAllText(path, "not a pdf");
            var page = new BrowseFile();
            bool told = false;
            using (WhenOpens("MessageBoxForm", box => { told = true; box.Close(); }))
                Assert.False(page.LoadFile(path));
            Assert.True(told);
            Assert.Equal(0, page.Viewer.Pages);
        }

        [Fact]
        public void Viewer_MovesBetweenPages_Scrolls_Zooms_AndFits()
        {
            var page = ShowPage();
            var v = page.Viewer;
            // The viewer copies its area from the screen while it paints: half the window past the screen's edge.
            host.Location = new Point(SystemInformation.VirtualScreen.Right - 400, 100);
            // Takes the viewer's current bitmap now, to check later that it is released.
            Bitmap shown = (Bitmap)typeof(ImageCombineViewer).GetField("OldBmp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(v);
            Click(page, "browse_file_next_page");
            // Page numbers start at 0.
            Assert.Equal(1, v.CurrentPageNumber);
            // The bitmap of the page drawn before is released once another page is drawn.
            Assert.Throws<ArgumentException>(() => shown.Width);
            Click(page, "browse_file_previous_page");
            Assert.Equal(0, v.CurrentPageNumber);

            // The wheel scrolls 120 pixels a notch: enough notches bring the second page into view.
            for (int i = 0; i * 120 < v.PageHeight; i++)
                Mouse(v, "MouseWheel", MouseButtons.None, 10, 10, -120);
            Assert.Equal(1, v.CurrentPageNumber);

            Click(page, "browse_file_fit_width");
            int panelWidth = v.Width;
            // After fit-width the page is 10 to 30 px narrower than the viewer.
            Assert.InRange(v.PageWidth, panelWidth - 30, panelWidth - 10);
            int width = v.PageWidth;
            Click(page, "browse_file_zoom_out");
            // Zoom out scales by 0.8, so a 760 px page becomes 608 px; the range allows 1 px for
            // rounding.
            Assert.InRange(v.PageWidth, (int)(width * 0.8) - 1, (int)(width * 0.8));
            Click(page, "browse_file_fit_page");
            Assert.InRange(v.PageHeight, v.Height - 30, v.Height - 10);
            Assert.True(DarkPixelsOnFirstPage(v) > 50);
        }

        [Fact]
        public void EachTool_DrawsItsAnnotation_ThePointerSelectsOne_AndDeleteRemovesIt()
        {
            var page = ShowPage();
            var v = page.Viewer;
            Click(page, "browse_file_line");
            Drag(v, new Point(20, 20), new Point(60, 40), new Point(120, 60));
            Click(page, "browse_file_rectangle");
            Drag(v, new Point(200, 200), new Point(150, 120));
            Click(page, "browse_file_curve");
            Drag(v, new Point(300, 50), new Point(310, 60), new Point(330, 55), new Point(350, 80));
            Click(page, "browse_file_polygon");
            // Each vertex gets a hover move and then a click. The last click lands within 2 px of
            // the first vertex, and the assert expects three vertices, so that click closes the
            // shape without adding one.
            foreach (var p in new[] { new Point(400, 300), new Point(500, 300), new Point(450, 380), new Point(402, 302) })
            {
                Mouse(v.pictureBox1, "MouseMove", MouseButtons.None, p.X, p.Y);
                Drag(v, p);
            }

            // DrawList is newest first: the polygon is at 0 and the line at 3.
            Assert.Equal(4, v.DrawList.Count);
            var polygon = Assert.IsType<Polygon>(v.DrawList[0]);
            Assert.Equal(new[] { new Point(400, 300), new Point(500, 300), new Point(450, 380) }, polygon.GetPointList);
            // The curve keeps all four dragged points.
            Assert.Equal(4, v.DrawList[1].GetPointList.Count);
            var rect = Assert.IsType<MyRectangle>(v.DrawList[2]);
            // The rectangle dragged from 200,200 back to 150,120 is stored with top-left 150,120
            // and size 50x80.
            Assert.Equal(new Rectangle(150, 120, 50, 80), new Rectangle(rect.RectanglePoint, rect.RectangleSize));
            // The line keeps only its start and end; the middle move is dropped.
            Assert.Equal(new[] { new Point(20, 20), new Point(120, 60) }, v.DrawList[3].GetPointList);

            // Select the line by clicking on it, drag it, then press Delete.
            Click(page, "browse_file_pointer");
            // 70,40 lies on the line from 20,20 to 120,60. Dragging by (10,10) moves it to 30,30
            // to 130,70.
            Drag(v, new Point(70, 40), new Point(80, 50));
            Assert.True(v.DrawList[3].Selected);
            Assert.Equal(new[] { new Point(30, 30), new Point(130, 70) }, v.DrawList[3].GetPointList);
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, new object[] { new KeyEventArgs(Keys.Delete) });
            Assert.Equal(3, v.DrawList.Count);
            // drawlist is the underlying list; after Delete no two-point shape other than a
            // polygon remains.
            Assert.DoesNotContain(v.DrawList.drawlist, d => d.GetPointList.Count == 2 && !(d is Polygon));

            // Next page: every annotation moves up with the first page, the rectangle too.
            Click(page, "browse_file_next_page");
            // The shift is taken from the polygon's first vertex and must be about one page height
            // upward, give or take 12 px.
            int dy = polygon.GetPointList[0].Y - 300;
            Assert.InRange(dy, -v.PageHeight - 12, -v.PageHeight + 12);
            Assert.Equal(new Point(310, 60 + dy), v.DrawList[1].GetPointList[1]);
            Assert.Equal(new Point(150, 120 + dy), rect.RectanglePoint);
        }

        [Fact]
        public void Page_SavedWithItsMeeting_OpensAgainWithTheSameDocument()
        {
            var page = new BrowseFile();
            Assert.True(page.LoadFile(MakePdf(2)));
            page.PageId = 7;
            // A fresh database file in the temp folder receives the page's insert command, which
            // insert_db then runs.
            meet.Sqlite.Filename = Path.Combine(Path.GetTempPath(), "caldelio-pdf-test.db");
            meet.Sqlite.CreateNewDataBase();
            page.AddInsertCommand(meet.Sqlite);
            meet.Sqlite.insert_db();

            // Exactly one page row is expected; LoadDataFromSqlite rebuilds the page from it,
            // taking the title from the file name without extension.
            var row = meet.Sqlite.GetTableTB_PAGE().Rows.Cast<System.Data.DataRow>().Single();
            var again = new BrowseFile();
            again.LoadDataFromSqlite(meet, row);
            Assert.Equal("caldelio-2p", again.TitleName);
            Assert.Equal(7, again.PageId);
            Assert.Equal(EPageType.WORDPDF_PAGE, (EPageType)Convert.ToInt32(row["TYPE"]));
            Assert.Equal(2, again.Viewer.Pages);
            ShowPage(again);
            Assert.True(DarkPixelsOnFirstPage(again.Viewer) > 50);
        }

        [Fact]
        public void ClosingAPage_AfterTheCollectorMovedObjects_DoesNotCrash()
        {
            // PDFium keeps what it is handed while the document is open: nothing of it may be a movable managed object.
            var page = ShowPage();
            // After a forced collection, 60,000 strings are allocated to provoke further
            // collections that may move objects before Dispose closes the document.
            GC.Collect();
            var filler = new string[60000];
            for (int i = 0; i < filler.Length; i++)
                filler[i] = new string('x', 60);
            page.Dispose();
        }

        [Fact]
        public void Zoom_RescalesEveryAnnotation_NotOnlyTheFirst()
        {
            var page = ShowPage();
            var v = page.Viewer;
            Click(page, "browse_file_curve");
            // Two curves, at y=100 and y=200. The newer one (y=200) ends up at index 0.
            Drag(v, new Point(100, 100), new Point(200, 100));
            Drag(v, new Point(100, 200), new Point(200, 200));
            Click(page, "browse_file_zoom_out");
            // Zoom out multiplies coordinates by 0.8 from the origin: 100 becomes 80 and 200
            // becomes 160.
            Assert.Equal(new[] { new Point(80, 160), new Point(160, 160) }, v.DrawList[0].GetPointList);
            Assert.Equal(new[] { new Point(80, 80), new Point(160, 80) }, v.DrawList[1].GetPointList);
        }
    }
}
