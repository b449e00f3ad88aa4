/*
 * Tests the meeting and root SQLite databases by calling DigSqlite's own methods. xUnit creates a
 * new instance for every test, so the constructor and Dispose run around each one. Each run makes
 * a fresh meeting database in its own temp folder and sets that meeting as the current one;
 * Dispose puts back the meeting that was current before. Tests queue writes (raw parameterised
 * commands, AddPersonInfo, the model objects' save methods) and then flush them with insert_db,
 * SaveAll or SaveAllIMG before reading rows back through the GetTable methods. The small helpers
 * build those commands and look up names by ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using Code.Sqlite;
using DrawTools;
using Xunit;

namespace CaldeLio.Tests
{
    /// <summary>
    /// The meeting and root databases: created from the template bytes and used through
    /// DigSqlite's own methods.
    /// </summary>
    public class DbTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets a folder of
        /// its own and runs never share database files; Dispose deletes the folder with everything
        /// in it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dbtests-" + Guid.NewGuid().ToString("N"));
        private readonly MeetNode meet = new MeetNode();
        /// <summary>
        /// Read in the field initialiser, before the constructor replaces CurMeet, so Dispose can
        /// restore the singleton to what it held before the test.
        /// </summary>
        private readonly MeetNode savedCurMeet = RootNodeSingle.GetInstance().CurMeet;
        private readonly DigSqlite db;

        public DbTests()
        {
            // Behind the licence: a valid licence hands over its role list.
            Role.SelfRole.getInstance().RoleString = string.Join("/", Enum.GetValues(typeof(Role.MenuRole)).Cast<int>());
            // The folder has to exist before CreateNewDataBase writes the meeting file into it.
            Directory.CreateDirectory(dir);
            // The current meeting's database, made from the template in a folder of the test's own
            // (the program keeps it under database\ beside the exe).
            meet.TitleName = "会议1";
            meet.Sqlite.Filename = Path.Combine(dir, "会议1.db");
            // Filename is set before the meeting becomes current and before CreateNewDataBase, so
            // the file is created at the temp path and not at the program's default place.
            RootNodeSingle.GetInstance().CurMeet = meet;
            db = meet.Sqlite;
            db.CreateNewDataBase();
        }

        /// <summary>
        /// Clearing the SQLite connection pools and running finalizers releases the handles that
        /// keep the file open, so the folder can be deleted. An IOException from a file that is
        /// still locked is swallowed so that it cannot fail a test that already passed.
        /// </summary>
        public void Dispose()
        {
            RootNodeSingle.GetInstance().CurMeet = savedCurMeet;
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        private static GSQLiteCommand Command(string sql, params object[] nameValues)
        {
            GSQLiteCommand c = new GSQLiteCommand { GCommandText = sql };
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                c.ParametersAddWithValue((string)nameValues[i], nameValues[i + 1]);
            }
            return c;
        }

        /// <summary>
        /// Only id, name and job vary; the other fields are fixed, and the profile text becomes
        /// "简介" plus the id. The row is only queued, so the caller must flush it.
        /// </summary>
        private void AddPerson(int id, string name, string job)
        {
            db.AddPersonInfo(id, "代表", name, "男", 1, "中文", "汉", "单位", "部门", job, "", "", "", "", "", "", "", "", "", "", "", "简介" + id);
        }

        /// <summary>
        /// Writes a page with ID 7, its host and one seat with MicID 903, plus a person with ID
        /// 903. The seat read back carries that person's name and job, and its SeatID comes back in
        /// the NATIONALITY column. This shows that seats are matched to persons by ID.
        /// </summary>
        [Fact]
        public void MeetingDatabase_SavesAndReadsBackPagesAndElements()
        {
            db.InsertIntoSQLiteCmdList(Command("INSERT INTO TB_PAGE(TITEL,TYPE,ID,BOX_X,BOX_Y,BOX_WIDTH,BOX_HEIGHT,R,G,B,ISBACKIMAGE,ZOOM) VALUES(@t,0,7,0,0,800,600,255,255,255,@back,1.5)", "@t", "版面1", "@back", false));
            // The seat queues its own insert, as GraphicsList does when a page is saved (a DrawHost
            // loads its picture from beside the exe, so the host row is written here).
            db.InsertIntoSQLiteCmdList(Command("INSERT INTO TB_UNIT_HOST(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,ADDR,PORT,ENGLISH,SPEAKER,SIGN_NUMBER,MAX_TALL,VOTING_NAME) VALUES(7,10,20,30,40,1,@ip,10166,@t,@f,@n,1,@t)", "@ip", "127.0.0.1", "@t", true, "@f", false, "@n", "100"));
            DrawRectangle unit = new DrawRectangle { pageid = 7, MicID = 903, SeatID = "3排12号", FontSize = 16 };
            unit.SaveToDataBase(db);
            AddPerson(903, "张三", "主席");
            // SaveAll needs an owner form, so a throwaway Form is made and disposed right after
            // the save.
            using (Form owner = new Form())
            {
                db.SaveAll(owner);
            }

            DataTable pages = db.GetTableTB_PAGE();
            Assert.Equal("版面1", pages.Rows[0]["TITEL"]);
            Assert.Equal(7, Convert.ToInt32(pages.Rows[0]["ID"]));

            DataRow host = db.GetTableTB_UNIT_HOST(7).Rows[0];
            Assert.Equal("127.0.0.1", host["ADDR"]);
            Assert.True((bool)host["ENGLISH"]);
            Assert.False((bool)host["SPEAKER"]);
            Assert.Equal("100", (string)host["SIGN_NUMBER"]);
            Assert.Equal(1, Convert.ToInt32(host["MAX_TALL"]));
            // VOTING_NAME was written as boolean true and is compared through ToString, so it
            // passes whether the column returns a bool or the text "True".
            Assert.Equal("True", host["VOTING_NAME"].ToString());

            DataRow seat = db.GetTableTB_UNIT_DIG(7).Rows[0];
            Assert.Equal("张三", seat["name"]);
            Assert.Equal("主席", seat["job"]);
            Assert.Equal(unit.SeatID, seat["NATIONALITY"]);
            Assert.Equal("16", seat["FONT_SIZE"].ToString());
            Assert.Empty(db.GetTableTB_UNIT_DIG(8).Rows);
        }

        /// <summary>
        /// Reading the seat and host tables must not leave the database locked: a write that is
        /// flushed right after still lands.
        /// </summary>
        [Fact]
        public void ReadingSeatsAndHosts_LeavesTheDatabaseWritable()
        {
            // GetDataTable first checks the FONT_SIZE / VOTING_NAME columns with a reader of its own.
            db.GetTableTB_UNIT_DIG(1);
            db.GetTableTB_UNIT_HOST(1);
            AddPerson(1, "张三", "主席");
            db.insert_db();
            Assert.Single(db.GetTableTB_PERSON_INFO("").Rows);
        }

        /// <summary>
        /// The queued command that hits a missing table must roll back the whole save, including
        /// the person queued before it. The later write then shows the connection is still usable.
        /// </summary>
        [Fact]
        public void FailedSave_CommitsNothing_AndLeavesTheDatabaseWritable()
        {
            AddPerson(1, "张三", "主席");
            db.InsertIntoSQLiteCmdList(Command("insert into NO_SUCH_TABLE(ID) values(1)"));
            using (Form owner = new Form())
            {
                db.SaveAll(owner);
            }
            Assert.Empty(db.GetTableTB_PERSON_INFO("").Rows);

            // Clears the queued commands before the next write, so the failing insert is not
            // flushed along with 李四.
            db.deletecmd();
            AddPerson(2, "李四", "委员");
            db.insert_db();
            Assert.Equal("李四", db.GetTableTB_PERSON_INFO("").Rows[0]["name"]);
        }

        /// <summary>
        /// SaveAllIMG returns 2 here for the person's rows alone. The LATE table and its row are
        /// created after the retry, but they do not add to that count.
        /// </summary>
        [Fact]
        public void ImageSave_TriesAFailedCommandAgainAfterTheRest_AndCountsTheSavedRows()
        {
            // The insert comes before its table is made, so it fails in the transaction and is tried again after it.
            db.InsertIntoSQLiteCmdList(Command("insert into LATE(ID) values(1)"));
            db.InsertIntoSQLiteCmdList(Command("create table LATE(ID INT)"));
            AddPerson(1, "张三", "主席");
            using (Form owner = new Form())
            {
                // the person's info and picture rows
                Assert.Equal(2, db.SaveAllIMG(owner));
            }
            Assert.Single(db.GetDataTable("select ID from LATE").Rows);
        }

        /// <summary>
        /// CreateSchema returns true and SchemaExist then finds the table. A query on a missing
        /// table gives an empty DataTable instead of throwing, and the SQLite error text goes to
        /// log.txt beside the exe.
        /// </summary>
        [Fact]
        public void CreateSchema_ReportsTheMadeTable_AndAFailedQueryIsLogged()
        {
            Assert.True(db.CreateSchema("CREATE TABLE MADE(ID INT)"));
            Assert.True(db.SchemaExist("MADE"));
            // A random table name makes sure no older line in the shared log.txt can satisfy the
            // Contains check.
            string missing = "NOT_MADE_" + Guid.NewGuid().ToString("N");
            Assert.Empty(db.GetDataTable("select * from " + missing).Rows);
            // FileShare.ReadWrite lets the test read the log even while another handle still holds
            // it open for writing.
            using (StreamReader log = new StreamReader(new FileStream(Path.Combine(Application.StartupPath, "log.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Assert.Contains("no such table: " + missing, log.ReadToEnd());
            }
        }

        /// <summary>
        /// Covers the queued path (UpdatePersonInfo, SaveLst_bmp by name, DeleteOneData, then
        /// insert_db) and the direct path. In the direct path, AddBMP and SaveLst_bmp by ID run
        /// between connectSqlite and closeSqlite and are read back with no insert_db at all.
        /// </summary>
        [Fact]
        public void Attendees_AddUpdateDeleteAndPhotos()
        {
            AddPerson(1, "张三", "主席");
            AddPerson(2, "李四", "委员");
            db.insert_db();

            DataTable edit = db.GetTableTB_PERSON_INFO("id=2");
            edit.Rows[0]["job"] = "秘书长";
            edit.Rows[0]["vote_weight"] = 3;
            db.UpdatePersonInfo(0, edit);
            // The picture is stored by person name, so it lands on 张三's ID 1, and the test expects
            // head_pic to be set to true.
            db.SaveLst_bmp(new byte[] { 1, 2, 3 }, "张三");
            db.insert_db();

            DataRow li = db.GetTableTB_PERSON_INFO("id=2").Rows[0];
            Assert.Equal("秘书长", li["job"]);
            Assert.Equal(3, Convert.ToInt32(li["vote_weight"]));
            DataRow zhangImg = db.GetTableTB_PERSON_IMG("id=1").Rows[0];
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])zhangImg["picture"]);
            Assert.True((bool)zhangImg["head_pic"]);

            // The explicit connect/close pair brackets the direct writes; nothing is flushed with
            // insert_db before the reads that follow.
            db.connectSqlite();
            db.AddBMP(new byte[] { 9 }, 5, true, "王五");
            db.SaveLst_bmp(new byte[] { 4, 4 }, 2, true);
            db.closeSqlite();
            Assert.Equal(new byte[] { 9 }, (byte[])db.GetTableTB_PERSON_IMG("id=5").Rows[0]["picture"]);
            Assert.Equal(new byte[] { 4, 4 }, (byte[])db.GetTableTB_PERSON_IMG("id=2").Rows[0]["picture"]);

            // Deleting ID 2 must remove both its info row and its picture row while leaving ID 1
            // in place.
            db.DeleteOneData(2);
            db.insert_db();
            Assert.Empty(db.GetTableTB_PERSON_INFO("id=2").Rows);
            Assert.Empty(db.GetTableTB_PERSON_IMG("id=2").Rows);
            Assert.Single(db.GetTableTB_PERSON_INFO("id=1").Rows);
        }

        /// <summary>
        /// Seat 3 has a person and seat 4 has none. Before anything is set, GetCurFontSize returns
        /// 12. AddFontSiz is keyed by the seat's display text "name\r\njob", yet the size is read
        /// back by seat ID. SetALLFontSize takes "id+size" strings and must put up with an empty
        /// entry. GetALLFontSize returns every seat as "id+size", and the result is sorted because
        /// its order is not fixed.
        /// </summary>
        [Fact]
        public void FontSizePerSeat_IsStoredByPersonNameAndReadBackById()
        {
            AddPerson(3, "张三", "主席");
            db.InsertIntoSQLiteCmdList(Command("INSERT INTO TB_UNIT_DIG(PAGE_ID,ID,X,Y,WIDTH,HEIGHT) VALUES(1,3,0,0,40,40)"));
            db.InsertIntoSQLiteCmdList(Command("INSERT INTO TB_UNIT_DIG(PAGE_ID,ID,X,Y,WIDTH,HEIGHT) VALUES(1,4,0,0,40,40)"));
            db.insert_db();

            Assert.Equal(12, db.GetCurFontSize("3"));
            db.AddFontSiz("张三\r\n主席", 20);
            Assert.Equal(20, db.GetCurFontSize("3"));

            Assert.True(db.SetALLFontSize(new List<string> { "4+18", "" }));
            Assert.Equal(new[] { "3+20", "4+18" }, db.GetALLFontSize().OrderBy(s => s).ToArray());
        }

        /// <summary>
        /// Sets the card number with a direct update and flushes it at once, so the next call sees
        /// the card.
        /// </summary>
        private void GiveCard(int id, string card)
        {
            db.InsertIntoSQLiteCmdList(Command("update TB_PERSON_INFO set iccardid=@card where ID=@id", "@card", card, "@id", id));
            db.insert_db();
        }

        /// <summary>
        /// Returns null when no person holds the ID, so the tests can check that a seat has become
        /// free.
        /// </summary>
        private string NameOf(int id)
        {
            DataTable t = db.GetTableTB_PERSON_INFO("ID=" + id);
            return t.Rows.Count == 0 ? null : (string)t.Rows[0]["name"];
        }

        /// <summary>
        /// Three persons hold IDs 1 to 3 with cards A to C. exchangeID(seat, card, out oldId)
        /// reports the card holder's ID before the call. It then either signs that person in where
        /// they are, swaps IDs with the person on the seat, or moves them to a free seat.
        /// </summary>
        [Fact]
        public void IcCardSignIn_AndSeatExchange()
        {
            AddPerson(1, "张三", "主席");
            AddPerson(2, "李四", "委员");
            AddPerson(3, "王五", "委员");
            db.insert_db();
            GiveCard(1, "CARD-A");
            GiveCard(2, "CARD-B");
            GiveCard(3, "CARD-C");
            int oldId;

            // The card already holds the seat: it signs in.
            Assert.False(db.isICSign("CARD-A"));
            // CARD-A's holder already has ID 1, so nothing moves and oldId is 1.
            Assert.True(db.exchangeID(1, "CARD-A", out oldId));
            Assert.Equal(1, oldId);
            Assert.True(db.isICSign("CARD-A"));
            Assert.True(db.isICSign(1));

            // Seat 2 is taken: the card's person and the seat's person swap IDs.
            Assert.True(db.exchangeID(2, "CARD-C", out oldId));
            Assert.Equal(3, oldId);
            Assert.Equal("王五", NameOf(2));
            Assert.Equal("李四", NameOf(3));
            Assert.True(db.isICSign(2));
            Assert.False(db.isICSign("CARD-B"));

            // Seat 8 is free: the card's person moves there.
            Assert.True(db.exchangeID(8, "CARD-B", out oldId));
            Assert.Equal(3, oldId);
            Assert.Equal("李四", NameOf(8));
            Assert.Null(NameOf(3));
            Assert.True(db.isICSign("CARD-B"));

            // An unknown card returns false and reports -1.
            Assert.False(db.exchangeID(5, "NO-CARD", out oldId));
            Assert.Equal(-1, oldId);
        }

        /// <summary>
        /// Two start pages are saved and loaded back into a new ProjectWindowInfo. A page that was
        /// never set comes back with its default name and the ID -1.
        /// </summary>
        [Fact]
        public void ProjectPages_RoundTripThroughProjectWindowInfo()
        {
            ProjectWindowInfo saved = new ProjectWindowInfo();
            saved.StartVotePage = "投票页";
            saved.StartVotePageID = 7;
            saved.EndSignPage = "签到结果";
            saved.EndSignPageID = 9;
            saved.SaveProjectData(db);
            db.insert_db();

            ProjectWindowInfo loaded = new ProjectWindowInfo();
            loaded.LoadProjectData(db);
            Assert.Equal("投票页", loaded.StartVotePage);
            Assert.Equal(7, loaded.StartVotePageID);
            Assert.Equal("签到结果", loaded.EndSignPage);
            Assert.Equal(9, loaded.EndSignPageID);
            Assert.Equal(saved.QuitElectionPage, loaded.QuitElectionPage);
            Assert.Equal(-1, loaded.QuitElectionPageID);
        }

        /// <summary>
        /// Vote notes are keyed by their time text. A note whose mode was never set reads back as
        /// "". GetTableVote_Notes takes a whole WHERE clause, and LIKE '09:30%' matches the one
        /// note whose DATETIME starts with that key.
        /// </summary>
        [Fact]
        public void VoteNotes_RoundTripThroughComArgs()
        {
            ComArgs saved = new ComArgs();
            saved.SignVoteList.Add("09:30", new VoteInfomation { discussionName = "预算", mode = VoteTempfile.VoteMode });
            saved.SignVoteList.Add("10:15", new VoteInfomation { discussionName = "人事" });
            saved.SaveData(db);
            db.insert_db();

            ComArgs loaded = new ComArgs();
            loaded.LodeData(db);
            Assert.Equal(2, loaded.SignVoteList.Count);
            Assert.Equal("预算", loaded.SignVoteList["09:30"].discussionName);
            Assert.Equal(VoteTempfile.VoteMode, loaded.SignVoteList["09:30"].mode);
            Assert.Equal("", loaded.SignVoteList["10:15"].mode);
            Assert.Single(db.GetTableVote_Notes("WHERE DATETIME LIKE '09:30%'").Rows);
        }

        /// <summary>
        /// The root database is a separate file in the same temp folder. Projects are looked up by
        /// their exact path, so appending "x" finds nothing. The operator's boolean ISADMIN flag
        /// round-trips as a bool.
        /// </summary>
        [Fact]
        public void RootDatabase_HoldsProjectsAndOperators()
        {
            DigSqlite root = new DigSqlite { Filename = Path.Combine(dir, "root.db") };
            root.CreateRootDataBase();
            string path = Path.Combine(dir, "会议1.db");
            root.InsertIntoSQLiteCmdList(Command("INSERT INTO TB_PROJECT_INFO(PROJECT_NAME,PROJECT_PATH,PROJECT_MEMO,PROJECT_ISLOCK) VALUES(@n,@p,@m,@l)", "@n", "会议1", "@p", path, "@m", "备注", "@l", true));
            root.InsertIntoSQLiteCmdList(Command("INSERT INTO TB_OPER_USER(USER_NAME,PASSWD,ISPROJ,ISADMIN,ISCOMMON) VALUES(@u,@p,@f,@t,@f)", "@u", "admin", "@p", "", "@f", false, "@t", true));
            root.insert_db();

            DataRow project = root.GetTableTB_PROJECT_INFO(path).Rows[0];
            Assert.Equal("会议1", project["PROJECT_NAME"]);
            Assert.True((bool)project["PROJECT_ISLOCK"]);
            Assert.Empty(root.GetTableTB_PROJECT_INFO(path + "x").Rows);
            DataRow user = root.GetTableTB_OPER_USER().Rows[0];
            Assert.True((bool)user["ISADMIN"]);
            // The root template carries no meeting tables.
            Assert.False(root.SchemaExist("TB_PAGE"));
        }
    }
}
