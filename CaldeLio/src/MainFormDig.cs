/*
 * A meeting project is saved and opened as one .dig package that holds root.db and one database
 * per meeting. OpenDig reads the whole package first and only then closes the current project,
 * writes the files into the database folder and rebuilds meetings, pages and operators from them.
 * SaveDig writes each meeting into its own database, refills root.db and packs all the files.
 * digPath records where a plain Save writes; it is null for new projects and for those opened from
 * the templates folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using Code.Sqlite;
using DrawTools;

namespace CaldeLio
{
    /// <summary>
    /// 会议工程文件（.dig）。工程在 database\ 下：root.db（会议列表：名字、数据库文件、备注、锁定、
    /// 开始和结束时间；操作员）和每个会议的数据库“会议名.db”（页面和页面上的元素、人员、表决记录）。
    /// .dig 按 FileHeader 打包这些文件：第一行为文件数，其后每个文件一行“索引,文件名,大小”，
    /// 最后按索引依次为各文件的内容。
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// root.db is always packed first, at index 0, and OpenDig reads the meeting list from it.
        /// </summary>
        private const string RootDbName = CommonValue._RootName + ".db";

        /// <summary>
        /// 保存工程时保留的表（人员、照片、表决结果）；其余的表由页面和会议重新写入
        /// </summary>
        private static readonly string[] KeptTables = { "TB_PERSON_INFO", "TB_PERSON_IMG", "TB_RESULT", "TB_RESULT_INFO" };

        /// <summary>
        /// 当前工程文件；新建或从模板打开的工程为空，保存时再选择
        /// </summary>
        private string digPath;

        /// <summary>
        /// 关闭当前工程：关闭所有页面，清空会议列表
        /// </summary>
        private void CloseDig()
        {
            // Every page of every meeting is closed through its dock handler before the meeting
            // list is cleared.
            foreach (IBaseNode meet in this.RootNodeSingle.ListNodes)
            {
                // A snapshot of the list is iterated, so closing a page can change meet.ListNodes
                // without breaking the enumeration.
                foreach (IBaseNode page in meet.ListNodes.ToArray())
                {
                    (page as BDigForm).DockHandler.Close();
                }
            }
            this.RootNodeSingle.ListNodes.Clear();
            this.RootNodeSingle.CurMeet = null;
            this.RootNodeSingle.ProjectName = null;
            // With no file path, the next Save asks for a file.
            this.digPath = null;
            this.m_solutionExplorer.UpdateTreeNode();
            // With no meetings left, "save template" is disabled.
            enablebtn(false);
            OnChangeMainTitleText();
        }

        /// <summary>
        /// 打开工程文件（命令行给出的、“打开”选择的或 templates 下的模板），替换当前工程。
        /// 模板打开后是新的工程，保存时另选文件。
        /// </summary>
        public override void OpenDig(string templateFilePath)
        {
            // The whole file is read first: one that is not a project leaves the open project as it was.
            Dictionary<FileHeader, byte[]> files;
            try
            {
                // UnpackDig throws on a bad count, a bad header line or a short file. The error is
                // then logged and shown, and the method returns before CloseDig, so the open
                // project survives.
                files = UnpackDig(templateFilePath);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex);
                MessageBox.Show(LanguageHelper.get("main_form_open_dig_fail"));
                return;
            }
            CloseDig();
            // Only now is the database folder prepared through Utility.CleanPathDataBase. Each
            // unpacked file is then written to its FileHeader.FileFullName.
            Utility.CleanPathDataBase();
            foreach (KeyValuePair<FileHeader, byte[]> file in files) File.WriteAllBytes(file.Key.FileFullName, file.Value);

            DigSqlite rootDb = new DigSqlite();
            rootDb.Filename = Utility.PathDataBase + RootDbName;
            // Each row of TB_PROJECT_INFO becomes one meeting, in table order.
            foreach (DataRow row in rootDb.GetDataTable("SELECT * FROM TB_PROJECT_INFO").Rows)
            {
                MeetNode meet = new MeetNode();
                meet.TitleName = row["PROJECT_NAME"].ToString();
                meet.MeetMemo = row["PROJECT_MEMO"].ToString();
                meet.IsLock = Convert.ToBoolean(row["PROJECT_ISLOCK"]);
                meet.MeetStartTime = Convert.ToDateTime(row["MEET_START_TIME"]);
                meet.MeetEndTime = Convert.ToDateTime(row["MEET_END_TIME"]);
                this.RootNodeSingle.ListNodeAdd(meet);
                // a host object joins the current meeting's network clients as it loads
                this.RootNodeSingle.CurMeet = meet;
                foreach (DataRow pageRow in meet.Sqlite.GetTableTB_PAGE().Rows)
                {
                    // Pages are built by their TYPE column. A type that LoadNewDigFrm does not
                    // know yields null and is skipped.
                    BDigForm page = LoadNewDigFrm(meet, (EPageType)Convert.ToInt32(pageRow["TYPE"]));
                    if (page == null) continue;
                    page.LoadDataFromSqlite(meet, pageRow);
                    meet.ListNodeAdd(page);
                }
                // The meeting's arguments and projection window settings are loaded from the
                // meeting database after its pages.
                meet.Comargs.LodeData(meet.Sqlite);
                meet.ProjectWindowPage.LoadProjectData(meet.Sqlite);
            }
            List<OperUserInfo> users = new List<OperUserInfo>();
            foreach (DataRow row in rootDb.GetTableTB_OPER_USER().Rows)
            {
                OperUserInfo user = new OperUserInfo();
                user.UserName = row["USER_NAME"].ToString();
                user.Passwd = row["PASSWD"].ToString();
                user.IsProj = Convert.ToBoolean(row["ISPROJ"]);
                user.IsAdmin = Convert.ToBoolean(row["ISADMIN"]);
                user.IsCommon = Convert.ToBoolean(row["ISCOMMON"]);
                users.Add(user);
            }
            // The operator list read from root.db replaces the current one.
            this.RootNodeSingle.SetUserlist(users);

            string templateFolder = Path.GetFullPath(Utility.TemplatePath);
            // The check is a prefix comparison of full paths. For example, a file under the
            // templates folder gives null, so the loaded template becomes a new project and Save
            // asks for a file.
            this.digPath = Path.GetFullPath(templateFilePath).StartsWith(templateFolder) ? null : templateFilePath;
            // The project name is the file name without extension, for templates as well.
            this.RootNodeSingle.ProjectName = Path.GetFileNameWithoutExtension(templateFilePath);
            // UpdateTreeNode makes the first meeting current
            this.RootNodeSingle.CurMeet = null;
            this.m_solutionExplorer.UpdateTreeNode();
            //页面都放到停靠面板中，非当前会议的页面隐藏（设为当前会议后从会议管理显示）
            foreach (IBaseNode meet in this.RootNodeSingle.ListNodes)
            {
                foreach (IBaseNode page in meet.ListNodes)
                {
                    // Every page is docked. Pages of meetings other than the current one are
                    // hidden right after docking.
                    OnShowBDigFrm(page as BDigForm);
                    if (meet != this.RootNodeSingle.CurMeet)
                    {
                        (page as BDigForm).DockHandler.Hide();
                    }
                }
            }
            // "Save template" is enabled only when the package held at least one meeting.
            enablebtn(this.RootNodeSingle.ListNodes.Count > 0);
            OnChangeMainTitleText();
        }

        private static Dictionary<FileHeader, byte[]> UnpackDig(string path)
        {
            Dictionary<FileHeader, byte[]> files = new Dictionary<FileHeader, byte[]>();
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // FileHeader.ReadLine reads from the stream itself, so after the header lines fs
                // is positioned at the first byte of content. A non-numeric count throws, which
                // OpenDig catches.
                int count = Convert.ToInt32(FileHeader.ReadLine(fs));
                List<FileHeader> headers = new List<FileHeader>();
                for (int i = 0; i < count; i++)
                {
                    FileHeader header = new FileHeader();
                    if (!header.ParseFileInfo(FileHeader.ReadLine(fs)))
                    {
                        throw new InvalidDataException(path);
                    }
                    headers.Add(header);
                }
                // Contents follow in index order, so the headers are sorted by Index before the
                // byte blocks are sliced.
                headers.Sort((a, b) => a.Index.CompareTo(b.Index));
                foreach (FileHeader header in headers)
                {
                    byte[] data = new byte[header.FileSize];
                    int read = 0;
                    while (read < data.Length)
                    {
                        // FileStream.Read can return fewer bytes than requested, so it is called
                        // in a loop. A return of 0 means the package ended early.
                        int n = fs.Read(data, read, data.Length - read);
                        if (n <= 0) throw new EndOfStreamException(path);
                        read += n;
                    }
                    // Each header is kept with its bytes. OpenDig later writes them to the
                    // header's FileFullName.
                    files.Add(header, data);
                }
            }
            return files;
        }

        /// <summary>
        /// 保存工程（“保存”，会议管理修改会议属性后也调用）；未保存过的工程先选择文件
        /// </summary>
        private void SaveDig()
        {
            string path = this.digPath;
            // Without a known file a save dialog is shown. Cancelling returns with nothing saved.
            if (path == null)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "dig|*.dig";
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                path = dlg.FileName;
            }
            SaveDig(path);
            // digPath is updated only after SaveDig(path) returns, so later saves go to the same
            // file without asking. If the save throws, the previous path is kept.
            this.digPath = path;
            this.RootNodeSingle.ProjectName = Path.GetFileNameWithoutExtension(path);
            OnChangeMainTitleText();
        }

        /// <summary>
        /// 保存为模板：保存到 templates 文件夹，新建会议时可选用；当前工程文件不变
        /// </summary>
        private void SaveTemplate()
        {
            // The templates folder is created if missing. digPath is not changed, so the current
            // project keeps saving to its own file.
            Directory.CreateDirectory(Utility.TemplatePath);
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "dig|*.dig";
            dlg.InitialDirectory = Path.GetFullPath(Utility.TemplatePath);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                SaveDig(dlg.FileName);
            }
        }

        /// <summary>
        /// 把各会议写入自己的数据库，会议列表和操作员写入 root.db，再打包成 path
        /// </summary>
        public void SaveDig(string path)
        {
            DigSqlite rootDb = new DigSqlite();
            rootDb.Filename = Utility.PathDataBase + RootDbName;
            // root.db is prepared with CreateRootDataBase. The INSERT commands are only queued
            // with InsertIntoSQLiteCmdList and run together by insert_db.
            rootDb.CreateRootDataBase();
            List<string> files = new List<string>();
            files.Add(RootDbName);
            foreach (IBaseNode node in this.RootNodeSingle.ListNodes)
            {
                MeetNode meet = node as MeetNode;
                // Each meeting is written into its own database before being listed. Its package
                // file name, TitleName + ".db", is also stored as PROJECT_PATH.
                SaveMeet(meet);
                string dbName = meet.TitleName + ".db";
                files.Add(dbName);

                GSQLiteCommand cmd = new GSQLiteCommand();
                cmd.GCommandText = @"INSERT INTO TB_PROJECT_INFO(PROJECT_NAME,PROJECT_PATH,PROJECT_MEMO,PROJECT_ISLOCK,MEET_START_TIME,MEET_END_TIME)
                    VALUES(@name,@path,@memo,@islock,@start,@end)";
                cmd.ParametersAddWithValue("@name", meet.TitleName);
                cmd.ParametersAddWithValue("@path", dbName);
                cmd.ParametersAddWithValue("@memo", meet.MeetMemo ?? string.Empty);
                cmd.ParametersAddWithValue("@islock", meet.IsLock);
                cmd.ParametersAddWithValue("@start", meet.MeetStartTime);
                cmd.ParametersAddWithValue("@end", meet.MeetEndTime);
                rootDb.InsertIntoSQLiteCmdList(cmd);
            }
            foreach (OperUserInfo user in this.RootNodeSingle.UserList)
            {
                GSQLiteCommand cmd = new GSQLiteCommand();
                cmd.GCommandText = "INSERT INTO TB_OPER_USER(USER_NAME,PASSWD,ISPROJ,ISADMIN,ISCOMMON) VALUES(@name,@passwd,@isproj,@isadmin,@iscommon)";
                cmd.ParametersAddWithValue("@name", user.UserName);
                cmd.ParametersAddWithValue("@passwd", user.Passwd);
                cmd.ParametersAddWithValue("@isproj", user.IsProj);
                cmd.ParametersAddWithValue("@isadmin", user.IsAdmin);
                cmd.ParametersAddWithValue("@iscommon", user.IsCommon);
                rootDb.InsertIntoSQLiteCmdList(cmd);
            }
            rootDb.insert_db();

            // Every header needs its size, so each file is read fully into memory while the
            // headers are written, and the contents follow in the same order. For example, root.db
            // plus two meetings gives "3", header lines for indexes 0, 1 and 2, then three byte
            // blocks.
            using (FileStream fs = File.Create(path))
            {
                byte[] count = Encoding.Default.GetBytes(files.Count + "\n");
                fs.Write(count, 0, count.Length);
                List<byte[]> contents = new List<byte[]>();
                for (int i = 0; i < files.Count; i++)
                {
                    // The header starts with size 0. The real size is set from the bytes just
                    // read, before the header line is encoded.
                    FileHeader header = new FileHeader(i, files[i], 0, false);
                    byte[] data = File.ReadAllBytes(header.FileFullName);
                    header.FileSize = data.Length;
                    byte[] line = header.GetHeadLineBytes();
                    fs.Write(line, 0, line.Length);
                    contents.Add(data);
                }
                foreach (byte[] data in contents)
                {
                    fs.Write(data, 0, data.Length);
                }
            }
        }

        /// <summary>
        /// 会议写入自己的数据库：页面、表决记录和投影页面设置重新写入，人员和表决结果保留
        /// </summary>
        private void SaveMeet(MeetNode meet)
        {
            DigSqlite db = meet.Sqlite;
            // A meeting that has no database file yet gets a new one before anything is written.
            if (!File.Exists(db.Filename))
            {
                db.CreateNewDataBase();
            }
            foreach (DataRow row in db.GetDataTable("SELECT name FROM sqlite_master WHERE type='table'").Rows)
            {
                string table = row["name"].ToString();
                // Every table except KeptTables is emptied by a queued DELETE. Persons, photos and
                // vote results survive, while pages, arguments and projection settings are queued
                // again below.
                if (Array.IndexOf(KeptTables, table) >= 0) continue;
                GSQLiteCommand cmd = new GSQLiteCommand();
                cmd.GCommandText = "DELETE FROM " + table;
                db.InsertIntoSQLiteCmdList(cmd);
            }
            foreach (IBaseNode page in meet.ListNodes)
            {
                (page as BDigForm).AddInsertCommand(db);
            }
            meet.Comargs.SaveData(db);
            meet.ProjectWindowPage.SaveProjectData(db);
            // This runs all commands queued for this database: the deletes, then the page,
            // argument and projection inserts.
            db.SaveAll(this);
            //SaveAll 执行后不清空命令列表
            db.deletecmd();
        }

        /// <summary>
        /// 新页面的 id：会议中最大的页面 id 加一（页面上的元素按页面 id 保存）
        /// </summary>
        private static int NewPageId(MeetNode mNode)
        {
            // For example, pages with ids 1 and 4 give 5, and a meeting without pages gives 1.
            // Gaps left by deleted pages are not reused, and nodes that are not BDigForm are
            // ignored.
            int pageId = 0;
            foreach (IBaseNode node in mNode.ListNodes)
            {
                BDigForm page = node as BDigForm;
                if (page != null && page.PageId > pageId) pageId = page.PageId;
            }
            return pageId + 1;
        }

        /// <summary>
        /// 粘贴复制的页面（会议管理的“粘贴”）：新建场景页面，放上复制时记下的背景图和缩放，
        /// 再粘贴复制的全部元素
        /// </summary>
        public override BDigForm CreateNewDigFrm(MeetNode mNode, string newpagename)
        {
            // The page takes the given name and the next free id, and it is added and docked
            // before any content is set.
            PageDrawFrom page = new PageDrawFrom(this, mNode);
            page.TitleName = newpagename;
            page.PageId = NewPageId(mNode);
            mNode.ListNodeAdd(page);
            OnShowBDigFrm(page);
            DrawAreaDoc doc = page.drawArea.drawAreaDoc;
            if (PageDrawFrom.bmp_copy != null)
            {
                // A new Bitmap is made from the copied image, so changes to this page's image
                // leave the clipboard image unchanged.
                doc.Image = new Bitmap(PageDrawFrom.bmp_copy);
            }
            if (PageDrawFrom.toolStripCbZoom_copy != null && PageDrawFrom.toolStripCbZoom_copy.Text != string.Empty)
            {
                // The copied zoom text is set on the new page's combo box and applied by calling
                // the zoom handler directly. An empty or missing copy leaves the default zoom.
                page.toolStripCbZoom.Text = PageDrawFrom.toolStripCbZoom_copy.Text;
                doc.OncbZoomSelectedIndexChanged(page.toolStripCbZoom, page.toolStripCbZoom, EventArgs.Empty);
            }
            // The copied elements are pasted after the background and zoom are in place.
            doc.OnPasteObject(true);
            this.m_solutionExplorer.UpdateTreeNode();
            return page;
        }

        /// <summary>
        /// 打开工程时按页面类型建立页面，内容由页面从数据库加载
        /// </summary>
        public override BDigForm LoadNewDigFrm(MeetNode mNode, EPageType pageType)
        {
            // Unlike CreateNewDigFrm, a PDF page is created without asking for a file. Any other
            // page type returns null, and OpenDig skips such rows.
            switch (pageType)
            {
                case EPageType.SCENE_PAGE:
                    return new PageDrawFrom(this, mNode);
                case EPageType.WORDPDF_PAGE:
                    return new PdfFile.BrowseFile(this);
            }
            return null;
        }
    }
}
