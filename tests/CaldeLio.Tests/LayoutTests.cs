/*
 * Runs a scene page's layout commands directly on DrawAreaDoc and checks the resulting positions,
 * sizes, selection and object counts, together with undo and redo. Each test instance has its own
 * meet with its own temp database file, registered as the current meet; NewPage shows page forms
 * and records them in pages so Dispose can free them. Seats adds selected DrawRectangles, and
 * because the graphics list keeps its newest object at index 0, the first seat given ends up at
 * the bottom. AnswerNextModal answers the dialogs that some commands open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using DrawTools;
using Xunit;

namespace CaldeLio.Tests
{
    /// <summary>
    /// A scene page's object list: layout operations, smart copy, seats on a circle and in a grid,
    /// find by name, paste at another zoom, and their undo/redo, through DrawAreaDoc's handlers.
    /// (Moving, deleting, copying to another page and sorting are in DrawPageTests.)
    /// </summary>
    public class LayoutTests : IDisposable
    {
        readonly MeetNode meet;
        readonly List<Form> pages = new List<Form>();

        public LayoutTests()
        {
            // Behind the licence: a valid licence hands over its role list.
            Role.SelfRole.getInstance().RoleString = string.Join("/", Enum.GetValues(typeof(Role.MenuRole)).Cast<int>()) + "/";
            Common.CurrentOperationMode = "PROJECT";
            meet = new MeetNode { TitleName = "layout" + Guid.NewGuid().ToString("N") };
            // The file is named after the meet's unique title, so instances don't share a
            // database; Dispose clears the connection pools before deleting it.
            meet.Sqlite.Filename = Path.Combine(Path.GetTempPath(), meet.TitleName + ".db");
            meet.Sqlite.CreateNewDataBase();
            RootNodeSingle.GetInstance().ListNodeAdd(meet);
            RootNodeSingle.GetInstance().CurMeet = meet;
        }

        public void Dispose()
        {
            RootNodeSingle.GetInstance().ListNodeRemove(meet.TitleName);
            RootNodeSingle.GetInstance().CurMeet = null;
            pages.ForEach(p => p.Dispose());
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            File.Delete(meet.Sqlite.Filename);
        }

        DrawArea NewPage(int id = 1)
        {
            // The page has no main window; its id and title are set before it is added to the
            // meet.
            var page = new PageDrawFrom(null, meet) { PageId = id, TitleName = "p" + id };
            meet.ListNodeAdd(page);
            pages.Add(page);
            page.Show();
            Application.DoEvents();
            return page.drawArea;
        }

        /// <summary>Selected seats at the given points, the first given at the bottom of the list.</summary>
        static List<DrawRectangle> Seats(DrawArea area, params int[] xy)
        {
            var seats = new List<DrawRectangle>();
            for (int i = 0; i < xy.Length; i += 2)
            {
                // MicID counts the pairs from 1, so the third pair (i = 4) gets MicID 3.
                var seat = new DrawRectangle(xy[i], xy[i + 1], area) { MicID = i / 2 + 1, Selected = true };
                area.drawAreaDoc.GraphicsList.Add(seat);
                seats.Add(seat);
            }
            return seats;
        }

        static float[] Ys(IEnumerable<DrawObject> seats) => seats.Select(o => o.Y).ToArray();

        /// <summary>Presses OK (the accept button) on the next modal window the code opens.</summary>
        static void AnswerNextModal()
        {
            Modal.Answer(f => f.Modal, modal =>
            {
                // A dialog without an accept button is simply closed.
                if (modal.AcceptButton != null) modal.AcceptButton.PerformClick(); else modal.Close();
            });
        }

        [Fact]
        public void Align_PutsTheSelectionOnTheLeftmostSeatsRow_UndoAndRedo()
        {
            var area = NewPage();
            var seats = Seats(area, 300, 130, 100, 100, 200, 160);
            area.drawAreaDoc.OnAlignTool();
            // The seat with the smallest X (100, 100) sets the row, so every Y becomes 100.
            Assert.Equal(new float[] { 100, 100, 100 }, Ys(seats));
            area.Undo();
            Assert.Equal(new float[] { 130, 100, 160 }, Ys(seats));
            area.Redo();
            Assert.Equal(new float[] { 100, 100, 100 }, Ys(seats));
        }

        [Fact]
        public void Spacing_EqualsTheGapsThenWidensAndNarrowsThem()
        {
            var area = NewPage();
            var seats = Seats(area, 100, 100, 130, 300, 400, 100);
            var doc = area.drawAreaDoc;
            doc.OnEqualHSpaceTool();
            // The X values 100, 130 and 400 have equal gaps of 150 once the middle seat moves to
            // 250.
            Assert.Equal(250, seats[1].X, 3);
            doc.OnAddHSpaceTool();
            // Each gap grows by 5, so the middle seat moves 5 and the last one 10.
            Assert.Equal(new float[] { 100, 255, 410 }, seats.Select(o => o.X).ToArray());
            doc.OnReduceHSpaceTool();
            // Each gap shrinks by 5 again; the undo at the next step reverts only this step.
            Assert.Equal(400, seats[2].X, 3);
            area.Undo();
            Assert.Equal(410, seats[2].X, 3);
        }

        [Fact]
        public void Arc_BendsTheRowBetweenItsEnds_ArcAddReplacesTheBend_UndoRestores()
        {
            var area = NewPage();
            var seats = Seats(area, 100, 400, 200, 380, 300, 420, 400, 400, 500, 400);
            var doc = area.drawAreaDoc;
            doc.OnArcTool(1);
            // The sagitta is a quarter of the 400 span between the end seats at X 100 and 500,
            // which gives 100.
            float sagitta = 400f / 4;
            // The middle seat rises the full 100 to Y 300, its neighbours rise 75, and the ends
            // stay at 400.
            Assert.Equal(new float[] { 400, 400 - sagitta * 0.75f, 400 - sagitta, 400 - sagitta * 0.75f, 400 }, Ys(seats));
            doc.OnArcAddTool();
            // The added bend is 1.1 times the sagitta, 110, taking the middle seat to 290.
            Assert.Equal(400 - sagitta * 1.1f, seats[2].Y, 3);
            area.Undo();
            Assert.Equal(400 - sagitta, seats[2].Y, 3);
            Assert.Equal(400, seats[4].Y);
        }

        [Fact]
        public void SameSize_GivesEveryObjectTheFirstSelectedsSize_AndUndoRestoresThemAll()
        {
            var area = NewPage();
            var seat = Seats(area, 100, 100)[0];
            var photo = new DrawRectangleBase(300, 100, 80, 120, area, null) { Selected = true };
            area.drawAreaDoc.GraphicsList.Add(photo);
            SizeF seatSize = seat.GetSize;
            seat.Selected = false;
            // Added last, this object sits at index 0 and is the first selected, so its 20 by 20
            // size is the one applied.
            area.drawAreaDoc.GraphicsList.Add(new DrawRectangleBase(500, 100, 20, 20, area, null) { Selected = true });
            area.drawAreaDoc.OnResizeObject(null, EventArgs.Empty);
            Assert.Equal(new SizeF(20, 20), photo.GetSize);
            // The unselected seat is left out of the resize.
            Assert.Equal(seatSize, seat.GetSize);
            area.Undo();
            Assert.Equal(new SizeF(80, 120), photo.GetSize);
        }

        [Fact]
        public void SmartCopy_CopiesTheSeatToItsRightOnEachPress_UndoRemovesTheLastCopy()
        {
            var area = NewPage();
            var seat = Seats(area, 100, 100)[0];
            var doc = area.drawAreaDoc;
            doc.OnSmartCopy();
            doc.OnSmartCopy();
            var list = doc.GraphicsList;
            Assert.Equal(3, list.Count);
            // Each copy is placed its width plus 10 to the right of the one before, so after two
            // presses the newest copy is at 100 + 2 × (width + 10).
            Assert.Equal(new PointF(100 + 2 * (seat.Width + 10), 100), list[0].GetPoint);
            // The selection moves to the newest copy, so the next press copies from there.
            Assert.Equal(new[] { list[0] }, list.Selection);
            area.Undo();
            Assert.Equal(2, list.Count);
            area.Redo();
            Assert.Equal(3, list.Count);

            // With nothing selected nothing is copied and nothing is recorded: undo and redo still
            // act on the last copy.
            list.UnselectAll();
            doc.OnSmartCopy();
            area.Undo();
            area.Redo();
            Assert.Equal(3, list.Count);
        }

        [Fact]
        public void UnitsOnACircle_FromTheDialog_AreNumberedAfterThePagesSeats()
        {
            var area = NewPage();
            Seats(area, 10, 10);
            AnswerNextModal();
            area.drawAreaDoc.CreateUnitEclipse();
            var created = area.drawAreaDoc.GraphicsList.Selection.Cast<DrawRectangle>().ToList();
            // Accepting the dialog's defaults gives 12 units.
            Assert.Equal(12, created.Count);
            // Numbering continues after the seat already on the page (MicID 1), giving 2 to 13.
            Assert.Equal(Enumerable.Range(2, 12), created.Select(o => o.MicID).OrderBy(i => i));
            Rectangle box = area.drawAreaDoc.drawing.BoundingBox;
            PointF centre = new PointF(box.X + box.Width / 2, box.Y + box.Height / 2);
            foreach (var seat in created)
            {
                double r = Math.Sqrt(Math.Pow(seat.X + seat.Width / 2 - centre.X, 2) + Math.Pow(seat.Y + seat.Height / 2 - centre.Y, 2));
                // Every centre lies 200 from the centre of the picture's bounding box; the
                // tolerance of 1 absorbs rounding.
                Assert.InRange(r, 199, 201);
            }
        }

        [Fact]
        public void UnitsInAGrid_FromTheDialog_RowByRowBelowThePictureTop()
        {
            var area = NewPage();
            AnswerNextModal();
            area.drawAreaDoc.CreateUnitMatrix();
            var list = area.drawAreaDoc.GraphicsList;
            // Accepting the dialog's defaults gives 15 units.
            Assert.Equal(15, list.Count);
            var first = list.Selection.Single(o => o.MicID == 1);
            var seventh = list.Selection.Single(o => o.MicID == 7);
            Rectangle box = area.drawAreaDoc.drawing.BoundingBox;
            Assert.Equal(new PointF(box.X, box.Y + 65), first.GetPoint);
            // The seventh unit is one column to the right (width + 20) and one row down (height +
            // 40), so with rows filled left to right a row holds five units, and the 15 units make
            // three rows.
            Assert.Equal(new PointF(box.X + first.Width + 20, box.Y + 65 + first.Height + 40), seventh.GetPoint);
        }

        [Fact]
        public void FindByName_SelectsEverySeatWhoseNameHoldsTheWord_NothingFoundSaysSo()
        {
            var area = NewPage();
            var seats = Seats(area, 300, 100, 100, 100, 100, 200);
            seats[0].personName = "张三";
            seats[2].personName = "李三";
            var doc = area.drawAreaDoc;
            doc.OnSearch("三", 1);
            // Both seats whose names hold the word are selected; the unnamed seat is not.
            Assert.Equal(new[] { true, false, true }, seats.Select(o => o.Selected));
            // With no match a message box opens, and the handler registered here closes it.
            AnswerNextModal();
            doc.OnSearch("99", 0);
            Assert.Empty(doc.GraphicsList.Selection);
        }

        [Fact]
        public void Paste_AfterZoomingIn_ScalesTheCopiesWithTheZoom_UndoAndRedo()
        {
            var area = NewPage();
            SizeF size = Seats(area, 100, 100)[0].GetSize;
            area.drawAreaDoc.OnCopyObject();
            area.drawAreaDoc.Zoom = 200;
            area.drawAreaDoc.OnPasteObject(new PointF(50, 50));
            var list = area.drawAreaDoc.GraphicsList;
            // At 200% zoom the copy is twice the original size and is placed at the paste point.
            Assert.Equal(new RectangleF(50, 50, size.Width * 2, size.Height * 2), list[0].Rectangle);
            Assert.Equal(new[] { list[0] }, list.Selection);
            area.Undo();
            Assert.Equal(1, list.Count);
            area.Redo();
            Assert.Equal(2, list.Count);
        }

        [Fact]
        public void CopyAndPaste_TheCopiesKeepWhatThePageSavesOfThem()
        {
            var area = NewPage();
            var doc = area.drawAreaDoc;
            var asm = typeof(DrawArea).Assembly;
            // DrawTitle and DrawTextDynamic are created by looking up their types by name and
            // passing constructor arguments through Activator.
            DrawObject title = (DrawObject)Activator.CreateInstance(asm.GetType("DrawTools.DrawTitle"), 100, 100, "Agenda", 7,
                new SizeF(60, 20), new SizeF(300, 60), "127.0.0.1",
                new List<DrawStringParam> { new DrawStringParam("Agenda", new Font("Arial", 24), 2, 20) }, area, 0);
            foreach (DrawObject o in new[] {
                new DrawButton(20, 20, area) { Bdefine = true, Bdefault = false, interval = 500 },
                new DrawVolume(20, 100, "", "Arial", 10, Color.Black, 0, false, "", area, false), title,
                (DrawObject)Activator.CreateInstance(asm.GetType("DrawTools.DrawTextDynamic"), 60, 300, "Speaker", "Arial", 12f, Color.Black, 1, true, area) })
            {
                o.Selected = true;
                doc.GraphicsList.Add(o);
            }
            doc.OnCopyObject();
            doc.OnPasteObject(new PointF(400, 300));
            List<DrawObject> copies = doc.GraphicsList.Selection.ToList();
            Assert.Equal(4, copies.Count);
            // a custom button's copy keeps its press interval (a Timer of 0 ms throws when it is pressed)
            Assert.Equal(500, copies.OfType<DrawButton>().Single().interval);
            Assert.False(copies.OfType<DrawVolume>().Single().isMaster);
            DrawObject titleCopy = copies.Single(o => o.GetType() == title.GetType());
            // boxNum and composition are read from the copy and compared with the 7 and 0 given to
            // the original.
            Assert.Equal(new object[] { 7, 0 }, new[] { "boxNum", "composition" }.Select(f => title.GetType().GetField(f).GetValue(titleCopy)));
            DrawText dynamicCopy = copies.OfType<DrawText>().Single();
            // The copy keeps the vertical flag and the style value passed when the original was
            // created.
            Assert.True(dynamicCopy.isVertical);
            Assert.Equal(1, dynamicCopy.nStyle);
        }

        [Fact]
        public void SaveAndLoadTwice_KeepsOneNameLabelPerSeat()
        {
            var area = NewPage();
            Seats(area, 100, 100);
            var db = meet.Sqlite;
            DrawArea loaded = area;
            // Each round saves the page loaded last and loads it into a new page, so a name label
            // added on every load would show up as an extra object.
            for (int round = 0; round < 2; round++)
            {
                db.Clean();
                loaded.Owner.AddInsertCommand(db);
                db.insert_db();
                loaded = NewPage();
                loaded.Owner.LoadDataFromSqlite(meet, db.GetTableTB_PAGE().Rows[0]);
            }
            var list = loaded.drawAreaDoc.GraphicsList;
            // The seat and exactly one DrawText label survive two save-and-load rounds.
            Assert.Equal(2, list.Count);
            Assert.Single(Enumerable.Range(0, list.Count).Select(i => list[i]).OfType<DrawText>());
        }

        [Fact]
        public void ReduceSpacing_StopsWhenObjectsTouch()
        {
            // A list with no draw area; the 40-wide rectangles at X 0, 43 and 100 leave gaps of 3
            // and 17.
            var list = new GraphicsList();
            foreach (int x in new[] { 0, 43, 100 })
                list.Add(new DrawRectangleBase(x, 0, 40, 40, null, null) { Selected = true });
            list.ReduceHSpaceSelection();
            list.ReduceHSpaceSelection();
            // The first press closes the 3 gap to 0, moving the middle rectangle to 40, and moves
            // the right one by that 3 plus a 5 step to 92; the second press leaves the touching
            // pair alone and moves the right one to 87. Indices are reversed because the newest
            // object is at index 0.
            Assert.Equal(new float[] { 87, 40, 0 }, new[] { list[0].X, list[1].X, list[2].X });
        }
    }
}
