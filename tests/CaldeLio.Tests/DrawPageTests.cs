/*
 * UI tests that drive a shown MainForm against a fresh meeting database in the temp folder, in
 * project (editing) mode. Pages come from CreateNewDigFrm. Tools and commands are chosen either by
 * calling MainForm's private click handlers through reflection or by clicking menu items found by
 * their language text. The pointer and the keyboard are faked by calling Control's protected
 * OnMouse and OnKeyDown methods on the DrawArea. Modal dialogs that the code under test opens are
 * answered through Modal.Answer, which must be set up before the action that opens them. Each test
 * then reads the page's GraphicsList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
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
    /// Scene pages driven from MainForm: the tools, the pointer, keys, zoom and the page's save and
    /// load.
    /// </summary>
    public class DrawPageTests : IDisposable
    {
        readonly MainForm main;
        readonly MeetNode meet;

        /// <summary>
        /// Project mode is set before MainForm is built. The meeting gets a random title, which
        /// also names its database file, and is registered with the singleton as both listed and
        /// current.
        /// </summary>
        public DrawPageTests()
        {
            // Behind the licence: a valid licence hands over its role list.
            Role.SelfRole.getInstance().RoleString = string.Join("/", Enum.GetValues(typeof(Role.MenuRole)).Cast<int>()) + "/";
            Common.CurrentOperationMode = "PROJECT";
            main = new MainForm();
            main.Show();
            meet = new MeetNode { TitleName = "draw" + Guid.NewGuid().ToString("N") };
            // the meeting database in a folder of this test's own (the program's folder is shared)
            meet.Sqlite.Filename = Path.Combine(Path.GetTempPath(), meet.TitleName + ".db");
            meet.Sqlite.CreateNewDataBase();
            RootNodeSingle.GetInstance().ListNodeAdd(meet);
            RootNodeSingle.GetInstance().CurMeet = meet;
        }

        /// <summary>
        /// Undoes the constructor: removes the meeting by title and clears the current one,
        /// disposes every page form of the meeting and then the main form. The SQLite pools are
        /// cleared so the database file is no longer held open when it is deleted.
        /// </summary>
        public void Dispose()
        {
            RootNodeSingle.GetInstance().ListNodeRemove(meet.TitleName);
            RootNodeSingle.GetInstance().CurMeet = null;
            meet.ListNodes.OfType<Form>().ToList().ForEach(p => p.Dispose());
            main.Dispose();
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            File.Delete(meet.Sqlite.Filename);
        }

        /// <summary>
        /// Activate followed by DoEvents handles the pending window messages, so the new page is
        /// active before the next step. The tests rely on the newest page being the one that later
        /// menu clicks act on.
        /// </summary>
        PageDrawFrom NewPage()
        {
            var page = (PageDrawFrom)main.CreateNewDigFrm(meet, EPageType.SCENE_PAGE);
            page.Activate();
            Application.DoEvents();
            return page;
        }

        /// <summary>
        /// The handler must be a non-public instance method of MainForm taking (object, EventArgs).
        /// A wrong name makes GetMethod return null, and the call then throws
        /// NullReferenceException.
        /// </summary>
        void Click(string handler)
        {
            typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { main, EventArgs.Empty });
        }

        /// <summary>Clicks the main menu item showing the text of this language key.</summary>
        void Menu(string key)
        {
            // Searches only the items one level under the top menus. First throws if no item shows
            // that text, and because the text comes from LanguageHelper the test works in whatever
            // language is loaded.
            main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
                .First(i => i.Text == LanguageHelper.get(key)).PerformClick();
        }

        /// <summary>
        /// what is Down, Up, Move or Wheel. Every event is a single left-button click, and delta
        /// matters only for Wheel, where -120 is one notch toward the user.
        /// </summary>
        static void Mouse(Control area, string what, int x, int y, int delta = 0)
        {
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(area, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, delta) });
        }

        /// <summary>
        /// A click with no movement between down and up.
        /// </summary>
        static void At(DrawArea area, int x, int y)
        {
            Mouse(area, "Down", x, y);
            Mouse(area, "Up", x, y);
        }

        /// <summary>
        /// Passes through the midpoint so the tool sees at least one move before the end. For
        /// example, (110,110) to (130,150) moves through (120,130).
        /// </summary>
        static void Drag(DrawArea area, int x0, int y0, int x1, int y1)
        {
            Mouse(area, "Down", x0, y0);
            Mouse(area, "Move", (x0 + x1) / 2, (y0 + y1) / 2);
            Mouse(area, "Move", x1, y1);
            Mouse(area, "Up", x1, y1);
        }

        static void Key(DrawArea area, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(area, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>Answers the next modal window that the code under test opens itself.</summary>
        static void Answer(Action<Form> answer)
        {
            // The f.Modal filter makes the answer apply to the next form shown modally, not to
            // forms such as SortIDWin that are found in Application.OpenForms instead.
            Modal.Answer(f => f.Modal, answer);
        }

        static void Ok(Form dialog)
        {
            // The dialog must have an AcceptButton; without one this throws
            // NullReferenceException.
            dialog.AcceptButton.PerformClick();
        }

        static T Input<T>(Form dialog, int index = 0) where T : Control
        {
            // Counts only the dialog's direct child controls of type T, in their Controls order,
            // so nested controls are not reached by index.
            return dialog.Controls.OfType<T>().ElementAt(index);
        }

        /// <summary>
        /// xy holds x,y pairs. The pencil is chosen again before every click because the tool goes
        /// back to Pointer after placing a seat, as the first test checks.
        /// </summary>
        PageDrawFrom PageWithSeats(params int[] xy)
        {
            var page = NewPage();
            for (int i = 0; i < xy.Length; i += 2)
            {
                Click("ToolPencil_Click");
                At(page.drawArea, xy[i], xy[i + 1]);
            }
            return page;
        }

        static void Near(PointF expected, PointF actual)
        {
            // Allows under one pixel of difference on each axis, to absorb rounding after zooming.
            Assert.True(Math.Abs(expected.X - actual.X) < 1 && Math.Abs(expected.Y - actual.Y) < 1, expected + " != " + actual);
        }

        /// <summary>
        /// Copies the list by index into a List. Index 0 holds the object added last, as the first
        /// test's order [2, 1] shows.
        /// </summary>
        static List<DrawObject> Objects(PageDrawFrom page)
        {
            var list = page.drawArea.drawAreaDoc.GraphicsList;
            return Enumerable.Range(0, list.Count).Select(i => list[i]).ToList();
        }

        /// <summary>
        /// Seats are numbered in the order they are placed, so the second click gets MicID 2 and
        /// sits first in the list. Undo removes that seat, and Redo must bring back the same two
        /// objects.
        /// </summary>
        [Fact]
        public void PencilTool_PlacesNumberedSeats_AndUndoRedoTakesTheLastOneAwayAndBack()
        {
            var page = PageWithSeats(100, 100, 200, 100);
            var seats = Objects(page);
            Assert.Equal(new[] { 2, 1 }, seats.Select(o => o.MicID));
            Assert.IsType<DrawRectangle>(seats[0]);
            Assert.Equal(new PointF(200, 100), seats[0].GetPoint);
            Assert.Equal(DrawArea.DrawToolType.Pointer, page.drawArea.ActiveTool);
            Assert.Equal(2, page.GetUnitTotal());
            Click("Undo_Click");
            Assert.Single(Objects(page));
            Click("Redo_Click");
            Assert.Equal(seats, Objects(page));
        }

        /// <summary>
        /// Moving the page's bounding box to (50,50) puts the click at (20,20) outside it. Nothing
        /// is placed, and the active tool stays Rectangle, the tool type the pencil selects.
        /// </summary>
        [Fact]
        public void ToolsPlaceNothingOutsideThePage()
        {
            var page = NewPage();
            Rectangle box = page.drawArea.drawAreaDoc.drawing.BoundingBox;
            page.drawArea.drawAreaDoc.drawing.BoundingBox = new Rectangle(50, 50, box.Width, box.Height);
            Click("ToolPencil_Click");
            At(page.drawArea, 20, 20);
            Assert.Empty(Objects(page));
            Assert.Equal(DrawArea.DrawToolType.Rectangle, page.drawArea.ActiveTool);
        }

        /// <summary>
        /// The text dialog opens on the click, so the answer is set up first. It types the text and
        /// presses btnOK, and the object is placed at the click's X of 60.
        /// </summary>
        [Fact]
        public void TextTool_AddsTheTextOfTheDialog()
        {
            var page = NewPage();
            Click("ToolText_Click");
            Answer(d =>
            {
                d.Controls.Find("txtTheText", true)[0].Text = "Agenda";
                ((Button)d.Controls.Find("btnOK", true)[0]).PerformClick();
            });
            At(page.drawArea, 60, 40);
            DrawText text = Assert.IsType<DrawText>(Objects(page).Single());
            Assert.Equal("Agenda", text.text);
            Assert.Equal(60, text.X);
        }

        /// <summary>
        /// These tools open no dialog: the object lands exactly at the click and is left selected.
        /// </summary>
        [Theory]
        [InlineData("main_form_tool_text_dynamic", "DrawTextDynamic")]
        [InlineData("main_form_tool_beep", "DrawBeepBtn")]
        public void ToolsWithoutDialog_PlaceTheirObjectAtTheClick(string menu, string type)
        {
            var page = NewPage();
            Menu(menu);
            At(page.drawArea, 120, 80);
            DrawObject o = Objects(page).Single();
            Assert.Equal(type, o.GetType().Name);
            Assert.Equal(new PointF(120, 80), o.GetPoint);
            Assert.True(o.Selected);
        }

        /// <summary>
        /// The answers are nested in the order the windows appear. The title dialog is first
        /// accepted empty, the warning box that follows is closed, and the dialog that opens again
        /// is filled in and accepted. The title box always gets the size 300×60, and the tool goes
        /// back to Pointer.
        /// </summary>
        [Fact]
        public void TitleTool_AsksForTheTitleAgainWhenItIsEmpty_ThenPlacesTheTitleBox()
        {
            var page = NewPage();
            Menu("main_form_tool_title");
            // first an empty text (refused with a message), then a text
            Answer(d =>
            {
                Ok(d);
                Answer(box =>
                {
                    box.Close();
                    Answer(d2 =>
                    {
                        Input<TextBox>(d2).Text = "Chair";
                        Input<TextBox>(d2, 1).Text = "127.0.0.1";
                        Ok(d2);
                    });
                });
            });
            At(page.drawArea, 30, 30);
            DrawObject title = Objects(page).Single();
            Assert.Equal("Title", title.Type);
            Assert.Equal(new SizeF(300, 60), title.GetSize);
            Assert.Equal(DrawArea.DrawToolType.Pointer, page.drawArea.ActiveTool);
        }

        /// <summary>
        /// The host is typed into the first combo box and the first check box is cleared before OK,
        /// and one object of type "Volume" must be placed.
        /// </summary>
        [Fact]
        public void VolumeTool_PointsTheMeterAtTheChosenHost()
        {
            var page = NewPage();
            Menu("main_form_tool_volume");
            Answer(d =>
            {
                Input<ComboBox>(d).Text = "127.0.0.1";
                Input<CheckBox>(d).Checked = false;
                Ok(d);
            });
            At(page.drawArea, 50, 50);
            DrawObject volume = Objects(page).Single();
            Assert.Equal("Volume", volume.Type);
        }

        /// <summary>
        /// Choosing the first entry in both combo boxes places eight selected objects: three
        /// dynamic texts, three texts, the histogram and one more text. Only the histogram, at
        /// index 6, sits exactly at the click.
        /// </summary>
        [Fact]
        public void TemplateTool_PlacesAVoteBarChartWithItsLabelsAndCounters()
        {
            var page = NewPage();
            Menu("main_form_tool_template");
            Answer(d =>
            {
                Input<ComboBox>(d).SelectedIndex = 0;
                Input<ComboBox>(d, 1).SelectedIndex = 0;
                Ok(d);
            });
            At(page.drawArea, 200, 200);
            var objects = Objects(page);
            Assert.Equal(8, objects.Count);
            Assert.All(objects, o => Assert.True(o.Selected));
            Assert.Equal(new[] { "DynamicText", "DynamicText", "DynamicText", "Text", "Text", "Text", "Histogram", "Text" }, objects.Select(o => o.Type));
            Assert.Equal(new PointF(200, 200), objects[6].GetPoint);
        }

        /// <summary>
        /// Objects(page)[1] is the seat placed at (100,100). A drag from (110,110) to (130,150)
        /// moves it by (20,40) to (120,140) and selects only it. Dragging its bottom-right corner
        /// by (10,20) grows it by that much. Two undos reverse the resize and then the move. Redo
        /// and undo after the selection is cleared show that the history does not depend on what is
        /// selected. A band from (5,5) to (400,300) then covers both seats.
        /// </summary>
        [Fact]
        public void Pointer_MovesAndResizesWithUndo_AndRubberBandSelects()
        {
            var page = PageWithSeats(100, 100, 300, 100);
            var area = page.drawArea;
            DrawObject first = Objects(page)[1];
            SizeF size = first.GetSize;

            area.drawAreaDoc.GraphicsList.UnselectAll();
            Drag(area, 110, 110, 130, 150);
            Assert.Equal(new PointF(120, 140), first.GetPoint);
            Assert.Equal(new[] { true, false }, new[] { first.Selected, Objects(page)[0].Selected });

            // handle 5 (bottom right) of the selected seat
            Drag(area, (int)(first.X + size.Width), (int)(first.Y + size.Height), (int)(first.X + size.Width + 10), (int)(first.Y + size.Height + 20));
            Assert.Equal(new SizeF(size.Width + 10, size.Height + 20), first.GetSize);

            Click("Undo_Click");
            Assert.Equal(size, first.GetSize);
            Click("Undo_Click");
            Assert.Equal(new PointF(100, 100), first.GetPoint);
            // the move is undone and redone again after the selection changed
            area.drawAreaDoc.GraphicsList.UnselectAll();
            Click("Redo_Click");
            Click("Undo_Click");
            Assert.Equal(new PointF(100, 100), first.GetPoint);
            Click("Redo_Click");
            Assert.Equal(new PointF(120, 140), first.GetPoint);

            Drag(area, 5, 5, 400, 300);
            Assert.All(Objects(page), o => Assert.True(o.Selected));
        }

        /// <summary>
        /// The Delete key must remove just one seat, the one still selected after placing. Select
        /// all followed by the Delete menu removes the rest, and one undo brings back what that
        /// delete took.
        /// </summary>
        [Fact]
        public void DeleteKeyAndMenu_RemoveTheSelection_AndUndoBringsItBack()
        {
            var page = PageWithSeats(100, 100, 200, 100);
            Key(page.drawArea, Keys.Delete);
            Assert.Single(Objects(page));
            Click("SelectAll_Click");
            Click("Delete_Click");
            Assert.Empty(Objects(page));
            Click("Undo_Click");
            Assert.Single(Objects(page));
        }

        /// <summary>
        /// The copy goes into another page at the last mouse position on it, (250,50). It keeps
        /// MicID 1, and the source page keeps its own seat.
        /// </summary>
        [Fact]
        public void CopyAndPaste_IntoAnotherPage_PlacesCopiesAtTheMouse()
        {
            var source = PageWithSeats(100, 100);
            Click("Copy_Click");
            var target = NewPage();
            Mouse(target.drawArea, "Move", 250, 50);
            Click("Paste_Click");
            DrawObject copy = Objects(target).Single();
            Assert.IsType<DrawRectangle>(copy);
            Assert.Equal(new PointF(250, 50), copy.GetPoint);
            Assert.Equal(1, copy.MicID);
            Assert.Single(Objects(source));
        }

        /// <summary>
        /// The seat sits at x 0. Right and Down move it to (1,101). Two presses of Left leave x at
        /// 0, since the nudge must not push the seat past the page's left edge.
        /// </summary>
        [Fact]
        public void ArrowKeys_NudgeTheSelectionByOnePixel_InsideThePage()
        {
            var page = PageWithSeats(0, 100);
            DrawObject seat = Objects(page).Single();
            Key(page.drawArea, Keys.Right);
            Key(page.drawArea, Keys.Down);
            Assert.Equal(new PointF(1, 101), seat.GetPoint);
            Key(page.drawArea, Keys.Left);
            Key(page.drawArea, Keys.Left);
            Assert.Equal(0, seat.X);
        }

        /// <summary>
        /// At 200% the seat placed at (100,100) shows at the page origin plus (200,200) and at
        /// double its size. Zoom out goes 200→160, zoom in goes back to 200, and one wheel notch
        /// down goes 200→160. A zoom box over the top-left quarter of the area doubles 160 to 320.
        /// A click with no drag leaves 320 as it is.
        /// </summary>
        [Fact]
        public void Zoom_FromComboButtonsWheelAndRectangle_ScalesThePageAndItsObjects()
        {
            var page = PageWithSeats(100, 100);
            var doc = page.drawArea.drawAreaDoc;
            DrawObject seat = Objects(page).Single();
            SizeF size = seat.GetSize;

            page.toolStripCbZoom.SelectedItem = "200%";
            page.drawArea.Refresh();
            Assert.Equal(200, doc.Zoom);
            Rectangle box = doc.drawing.BoundingBox;
            Assert.Equal(new PointF(box.X + 200, box.Y + 200), seat.GetPoint);
            Assert.Equal(new SizeF(size.Width * 2, size.Height * 2), seat.GetSize);

            Click("ZoomOut_Click");
            Assert.Equal(160, doc.Zoom);
            Assert.Equal("160%", page.toolStripCbZoom.Text);
            Click("ZoomIn_Click");
            Assert.Equal(200, doc.Zoom);
            Mouse(page.drawArea, "Wheel", 10, 10, -120);
            Assert.Equal(160, doc.Zoom);

            Click("ZoomToSelection_Click");
            Drag(page.drawArea, 0, 0, page.drawArea.Width / 2, page.drawArea.Height / 2);
            Assert.Equal(320, doc.Zoom);
            page.drawArea.Refresh();
            box = doc.drawing.BoundingBox;
            Near(new PointF(box.X + 320, box.Y + 320), seat.GetPoint);

            // A click without a drag selects nothing to zoom to.
            Click("ZoomToSelection_Click");
            At(page.drawArea, 10, 10);
            Assert.Equal(320, doc.Zoom);
        }

        /// <summary>
        /// At 200% the horizontal scroll bar appears. Scrolling the thumb to 10 must shift the page
        /// left by round(10 × width / 101) pixels; a width of 1600, for example, gives -158. The
        /// seat placed at x 300 then sits at the page's X plus 600.
        /// </summary>
        [Fact]
        public void ScrollBars_MoveThePictureAndTheObjectsWithIt()
        {
            var page = PageWithSeats(300, 300);
            var area = page.drawArea;
            page.toolStripCbZoom.SelectedItem = "200%";
            Assert.True(area.sbHoriz.Visible);
            area.sbHoriz.Value = 0;
            typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(area.sbHoriz, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, 10) });
            area.Refresh();
            Rectangle box = area.drawAreaDoc.drawing.BoundingBox;
            Assert.Equal(-(int)Math.Round(10 * box.Width / 101d), box.X);
            Assert.Equal(box.X + 600, Objects(page).Single().X);
        }

        /// <summary>
        /// A 640×512 picture is chosen in the editable combo box of the page options. The page then
        /// reports that picture's size as its original size, and the seat placed at (128,256) must
        /// land at (64,128), half its coordinates.
        /// </summary>
        [Fact]
        public void PageOption_SetsTheBackgroundPicture_AndObjectsKeepTheirPlaceOnIt()
        {
            string file = Path.Combine(Path.GetTempPath(), "caldelio-background.png");
            using (var picture = new Bitmap(640, 512))
            {
                picture.Save(file);
            }
            var page = PageWithSeats(128, 256);
            Answer(d =>
            {
                d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                Ok(d);
            });
            page.OnPageOption(null, EventArgs.Empty);
            page.drawArea.Refresh();
            var doc = page.drawArea.drawAreaDoc;
            Assert.True(page.drawArea.isLoadBackgroudImage);
            Assert.Equal(new Size(640, 512), doc.OriginalSize);
            Assert.Equal(new PointF(64, 128), Objects(page).Single().GetPoint);
        }

        /// <summary>
        /// Saves the page through its queued insert commands and loads the first TB_PAGE row into a
        /// new form. Title, ID, zoom, background colour, the seat's MicID and its truncated
        /// rectangle must all match. Plain static texts are left out of the compare, but dynamic
        /// texts are kept.
        /// </summary>
        [Fact]
        public void SaveAndLoad_GivesAPageWithTheSameBackgroundZoomObjectsAndValues()
        {
            var page = PageWithSeats(100, 100);
            Menu("main_form_tool_text_dynamic");
            At(page.drawArea, 300, 50);
            page.drawArea.backGroudColor = Color.FromArgb(10, 20, 30);
            page.toolStripCbZoom.SelectedItem = "150%";
            page.drawArea.Refresh();
            var saved = Objects(page).Select(o => new { o.Type, o.Rectangle, o.MicID }).ToList();

            page.AddInsertCommand(meet.Sqlite);
            meet.Sqlite.insert_db();

            var loaded = new PageDrawFrom(main, meet);
            DataRow row = meet.Sqlite.GetTableTB_PAGE().Rows[0];
            loaded.LoadDataFromSqlite(meet, row);
            main.OnShowBDigFrm(loaded);
            Application.DoEvents();
            Assert.Equal(page.TitleName, loaded.TitleName);
            Assert.Equal(page.PageId, loaded.PageId);
            Assert.Equal(150, loaded.drawArea.drawAreaDoc.Zoom);
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), loaded.drawArea.backGroudColor.ToArgb());
            // Truncate drops the fractions that zoom leaves in the rectangles, so whole-pixel
            // values are compared.
            var objects = Objects(loaded).Where(o => !(o is DrawText) || o.Type == "DynamicText").ToList();
            Assert.Equal(saved.Select(o => o.Type).Reverse(), objects.Select(o => o.Type).Reverse());
            Assert.Equal(saved.Last().MicID, objects.Single(o => o.Type == "Rect").MicID);
            Assert.Equal(Rectangle.Truncate(saved.Last().Rectangle), Rectangle.Truncate(objects.Single(o => o.Type == "Rect").Rectangle));
        }

        /// <summary>
        /// The seats at (300,100), (100,100) and (100,300) get MicIDs 1, 2, 3 and are listed newest
        /// first. Sorting from 10 numbers them row by row and left to right: (100,100)→10,
        /// (300,100)→11, (100,300)→12, which in list order gives [12, 10, 11]. The sort window is
        /// not modal, so it is found among the open forms. Find then selects only seat 11.
        /// </summary>
        [Fact]
        public void SeatMenuSort_NumbersRowByRow_AndFindSelectsTheSeat()
        {
            var page = PageWithSeats(300, 100, 100, 100, 100, 300);
            var seats = Objects(page);
            page.drawArea.drawAreaDoc.GraphicsList.UnselectAll();
            seats[0].InitContextMenu();
            seats[0].ContextMenu.Items[4].PerformClick();
            Form sort = Application.OpenForms.OfType<SortIDWin>().Single();
            Input<NumericUpDown>(sort).Value = 10;
            Ok(sort);
            Assert.Equal(new[] { 12, 10, 11 }, seats.Select(o => o.MicID));

            Answer(d => { Input<TextBox>(d).Text = "11"; Ok(d); });
            Click("Find_Click");
            Assert.Equal(new[] { false, false, true }, seats.Select(o => o.Selected));
        }

        /// <summary>
        /// In meeting mode a drag on a vote button goes to the button itself. With no host
        /// connection the button shows a message titled "Tip", and it stays where it was,
        /// unselected. The finally block puts project mode back even if the drag throws, so later
        /// tests are not affected.
        /// </summary>
        [Fact]
        public void RunningMeeting_AClickGoesToTheObjectInsteadOfMovingIt()
        {
            var page = NewPage();
            var button = new DrawButton(100, 100, page.drawArea) { code1 = "投票" };
            page.drawArea.drawAreaDoc.GraphicsList.Add(button);
            string message = null;
            Answer(box => { message = box.Text; box.Close(); });
            Common.CurrentOperationMode = "MEETING";
            try
            {
                // a vote button without a host connection says so
                Drag(page.drawArea, 110, 110, 200, 200);
            }
            finally
            {
                Common.CurrentOperationMode = "PROJECT";
            }
            Assert.Equal("Tip", message);
            Assert.Equal(new PointF(100, 100), button.GetPoint);
            Assert.False(button.Selected);
        }
    }
}
