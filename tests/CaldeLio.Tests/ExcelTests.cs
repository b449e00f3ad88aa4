/*
 * Checks the Excel export and import paths by driving the main window and the records list, then
 * reading the saved .xlsx files back with NPOI and comparing cells. Each test gets its own temp
 * directory and its own meet, whose SQLite file lives there and which is registered as the current
 * meet in the RootNodeSingle singleton. ChooseFile and Reply from Ui are set up before each click,
 * so the file dialog and the message box the click opens are answered. The import's column names
 * live in a static array on OfficeFileManage, which is read and overwritten through reflection.
 * Dispose undoes the registration and frees the database file so the directory can be removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using Code.Sqlite;
using DrawTools;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using static CaldeLio.Tests.Ui;

namespace CaldeLio.Tests
{
    /// <summary>
    /// Excel export of a page's seats and of vote and sign-in records, and the import's column
    /// settings, from the main window's menu and the records list.
    /// </summary>
    public class ExcelTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance, so files from one test never collide with another's.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "exceltests-" + Guid.NewGuid().ToString("N"));
        private readonly MainForm main;
        private readonly MeetNode meet = new MeetNode { TitleName = "excel" + Guid.NewGuid().ToString("N") };
        private readonly DigSqlite db;

        public ExcelTests()
        {
            // Behind the licence: a valid licence hands over its role list.
            Role.SelfRole.getInstance().RoleString = string.Join("/", Enum.GetValues(typeof(Role.MenuRole)).Cast<int>());
            Directory.CreateDirectory(dir);
            main = new MainForm();
            main.Show();
            db = meet.Sqlite;
            // The file name has to be set before CreateNewDataBase, which creates the database at
            // that path.
            db.Filename = Path.Combine(dir, "excel.db");
            db.CreateNewDataBase();
            RootNodeSingle.GetInstance().ListNodeAdd(meet);
            // Code that reads the singleton's current meet now finds this test's meet and its
            // database.
            RootNodeSingle.GetInstance().CurMeet = meet;
        }

        public void Dispose()
        {
            RootNodeSingle.GetInstance().ListNodeRemove(meet.TitleName);
            RootNodeSingle.GetInstance().CurMeet = null;
            // Disposes the page forms held among the meet's nodes, which the main window's Dispose
            // does not cover here.
            meet.ListNodes.OfType<Form>().ToList().ForEach(p => p.Dispose());
            main.Dispose();
            // Pooled connections keep the database file open, so Directory.Delete would fail
            // without clearing them; a file still locked is ignored.
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        private PageDrawFrom Page()
        {
            PageDrawFrom page = (PageDrawFrom)main.CreateNewDigFrm(meet, EPageType.SCENE_PAGE);
            page.Activate();
            // Pumps pending window messages so the activation takes effect before the menu
            // commands that follow act on the page.
            Application.DoEvents();
            return page;
        }

        /// <summary>Clicks the main menu item showing the text of this language key.</summary>
        private void Menu(string key)
        {
            // Searches only the second-level items of the top-level menus; First throws if no item
            // shows the translated text.
            main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
                .First(i => i.Text == LanguageHelper.get(key)).PerformClick();
        }

        private static string[] Cells(ISheet sheet, int row)
        {
            // Reading StringCellValue assumes every cell was written as text; a row that was never
            // created makes GetRow return null.
            return sheet.GetRow(row).Cells.Select(c => c.StringCellValue).ToArray();
        }

        private static string[] ColumnNames()
        {
            // The array itself is returned rather than a copy, so writing an element changes the
            // program's column names.
            return (string[])typeof(DrawArea).Assembly.GetType("DrawTools.OfficeFileManage").GetField("excelColumnNames").GetValue(null);
        }

        [Fact]
        public void ExportSeats_WritesThePagesSeatsUnderTheColumnTitles()
        {
            PageDrawFrom page = Page();
            // a seat placed with the pencil tool (unit 1), given a nation
            Menu("main_form_tool_pencil");
            // Calls the protected OnMouseDown and then OnMouseUp with a left click at (100, 100),
            // standing in for a real click with the pencil tool.
            foreach (string what in new[] { "Down", "Up" })
                typeof(Control).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(page.drawArea, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0) });
            // The newest object sits at index 0 of the graphics list.
            DrawRectangle seat = (DrawRectangle)page.drawArea.drawAreaDoc.GraphicsList[0];
            seat.nation = "汉";
            page.AddInsertCommand(db);
            // Stores the page and its seat in the meet's database before the export runs.
            db.insert_db();

            string file = Path.Combine(dir, "seats.xlsx");
            ChooseFile(file);
            Reply(() => Menu("main_form_export_excel"), "OK");
            using (FileStream stream = File.OpenRead(file))
            {
                ISheet sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                // The header row holds nine column titles.
                Assert.Equal(new[] { "ID", "NAME", "POS", "ABOUT", "ONE", "TWO", "THREE", "FOUR", "FIVE" }, Cells(sheet, 0));
                // Row 1 is the seat: ID "1", three empty cells, then the seat number under ONE and
                // the nation under TWO.
                Assert.Equal(new[] { "1", "", "", "", seat.SeatID, "汉" }, Cells(sheet, 1).Take(6));
            }
        }

        [Fact]
        public void ImportSettings_ColumnsAreSavedWithThePage_AndLoadedAgain()
        {
            PageDrawFrom page = Page();
            // Runs when the setup dialog opens: the text of textBox1 becomes column 4's name and,
            // with checkBox2 ticked, textBox2 becomes column 5's name.
            Answer<ExcelSetup>(dlg =>
            {
                Get<TextBox>(dlg, "textBox1").Text = "座位";
                Get<CheckBox>(dlg, "checkBox2").Checked = true;
                Get<TextBox>(dlg, "textBox2").Text = "民族";
                Get<Button>(dlg, "btnOK").PerformClick();
            });
            // The workbook itself is read through OLE DB (Jet/ACE), which Mono lacks: the read reports its failure.
            string book = Path.Combine(dir, "delegates.xls");
            // An empty file is enough: the chosen path only has to exist, and the read fails
            // anyway.
            File.WriteAllBytes(book, new byte[0]);
            ChooseFile(book);
            List<string> texts = Reply(() => Menu("main_form_import_excel"), "OK");
            // Only the text before the first "{" placeholder is compared, because the rest of the
            // message is filled in by formatting; Single also requires exactly one message box.
            Assert.StartsWith(LanguageHelper.get("office_file_manage_import_failure").Split('{')[0], texts.Single());
            // The dialog's names are stored even though reading the workbook failed.
            Assert.Equal("座位", ColumnNames()[4]);
            Assert.Equal("民族", ColumnNames()[5]);

            page.AddInsertCommand(db);
            db.insert_db();
            // Overwriting the stored names shows that the load at the next steps restores them
            // from the saved page.
            ColumnNames()[4] = "座位号";
            ColumnNames()[5] = null;
            PageDrawFrom loaded = new PageDrawFrom(main, meet);
            loaded.LoadDataFromSqlite(meet, db.GetTableTB_PAGE().Rows[0]);
            // The four default names come first, followed by the two names saved with the page.
            Assert.Equal(new[] { "ID", "姓名", "职位", "简介", "座位", "民族" }, ColumnNames().Take(6));
            loaded.Dispose();
        }

        private void AddRecord(int rowid, string time, string mode, string discussion, params string[] idNameDetail)
        {
            // Uses an explicit rowid so the result lines below can refer to this session.
            GSQLiteCommand record = new GSQLiteCommand { GCommandText = "insert into TB_RESULT(rowid, time, mode) values(@rowid, @time, @mode)" };
            record.ParametersAddWithValue("@rowid", rowid);
            record.ParametersAddWithValue("@time", time);
            record.ParametersAddWithValue("@mode", mode);
            db.InsertIntoSQLiteCmdList(record);
            // idNameDetail is read in triples of id, name and detail, so its length must be a
            // multiple of three.
            for (int i = 0; i < idNameDetail.Length; i += 3)
            {
                db.insert_tb_result(int.Parse(idNameDetail[i]), idNameDetail[i + 1], idNameDetail[i + 2], rowid, true);
            }
            db.insert_db();
            // Flushes both of the database's command lists, the default one and m_sqliteCmdList2,
            // so every queued insert is written.
            db.insert_db(db.m_sqliteCmdList2);
            // Registers the session under its time, the same key that is stored in TB_RESULT.
            meet.Comargs.SignVoteList.Add(time, new VoteInfomation { discussionName = discussion, mode = mode, time = time });
        }

        [Fact]
        public void RecordsList_ExportsOneSessionAndAllSessions()
        {
            // The three sessions are one with named voters, one with anonymous voters and one with
            // no voters.
            AddRecord(1, "2024-05-01 10:00:00", "投票", "投票-议题一", "1", "张三", "赞成", "2", "李四", "反对");
            AddRecord(2, "2024-05-01 11:00:00", "投票", "投票-议题二", "1", "不记名", "弃权", "2", "不记名", "赞成");
            AddRecord(3, "2024-05-01 12:00:00", "投票", "投票-议题三");
            SignListFrm records = new SignListFrm(main);
            records.Show();
            ListView list = Get<ListView>(records, "listView_SignVote");
            list.Items[0].Selected = true;

            string one = Path.Combine(dir, "one.xlsx");
            ChooseFile(one);
            // Click calls the records form's handler by name, here the export button's.
            Reply(() => Click(records, "button1_Click"), "OK");
            using (FileStream stream = File.OpenRead(one))
            {
                IWorkbook book = new XSSFWorkbook(stream);
                ISheet detail = book.GetSheet(LanguageHelper.get("sign_detail_frm_text"));
                // The detail sheet starts with a title row, "discussion(time)", and then a header
                // row.
                Assert.Equal("投票-议题一(2024-05-01 10:00:00)", Cells(detail, 0)[0]);
                Assert.Equal(new[] { "ID", LanguageHelper.get("sign_detail_frm_name"), LanguageHelper.get("sign_detail_frm_status"), LanguageHelper.get("sign_detail_frm_mode") }, Cells(detail, 1));
                Assert.Equal(new[] { "1", "张三", LanguageHelper.get("draw_histogram_agree"), LanguageHelper.get("button_set_cb_vote") }, Cells(detail, 2));
                // Four rows in all: the title, the header and the two voters.
                Assert.Equal(4, detail.LastRowNum + 1);
                ISheet count = book.GetSheet(LanguageHelper.get("sign_count_frm_text"));
                // One agreeing vote out of two voters is 50.0%.
                Assert.Equal(new[] { LanguageSwitching.ObtainTranslation("赞成"), "1", "50.0%" }, Cells(count, 1));
            }
            // a session that recorded no one exports its title and column names
            list.Items[2].Selected = true;
            string none = Path.Combine(dir, "none.xlsx");
            ChooseFile(none);
            Reply(() => Click(records, "button1_Click"), "OK");
            using (FileStream stream = File.OpenRead(none))
                Assert.Equal(2, new XSSFWorkbook(stream).GetSheet(LanguageHelper.get("sign_detail_frm_text")).LastRowNum + 1);

            // With checkBox1 ticked, every session is exported into one workbook.
            Get<CheckBox>(records, "checkBox1").Checked = true;
            string all = Path.Combine(dir, "all.xlsx");
            ChooseFile(all);
            Reply(() => Click(records, "button1_Click"), "OK");
            using (FileStream stream = File.OpenRead(all))
            {
                IWorkbook book = new XSSFWorkbook(stream);
                ISheet detail = book.GetSheet(LanguageHelper.get("sign_detail_frm_text"));
                string anonymous = LanguageHelper.get("sign_detail_frm_not_mark_name");
                // the last session, which recorded no one, names the sheet; the count holds the others'
                Assert.Equal("投票-议题三(2024-05-01 12:00:00) " + anonymous, Cells(detail, 0)[0]);
                // Two agreeing votes, one from each of the first two sessions, out of four is
                // 50.0%.
                Assert.Equal(new[] { LanguageSwitching.ObtainTranslation("赞成"), "2", "50.0%" }, Cells(book.GetSheet(LanguageHelper.get("sign_count_frm_text")), 1));
                // Rows 2 to 5 hold the four voters; the anonymous ones show "*" in place of an ID.
                Assert.Equal(new[] { "1", "2", "*", "*" }, Enumerable.Range(2, 4).Select(r => Cells(detail, r)[0]));
                Assert.Equal(new[] { "张三", "李四", anonymous, anonymous }, Enumerable.Range(2, 4).Select(r => Cells(detail, r)[1]));
                // Every row from the header to the last voter has exactly four cells.
                Assert.All(Enumerable.Range(1, 5), r => Assert.Equal(4, Cells(detail, r).Length));
            }
            records.Dispose();
        }
    }
}
