/*
 * Reads and writes one SQLite database file, whose path is held in Filename, for person,
 * page-element, font-size and sign-in data. Queries go through GetDataTable, which opens a fresh
 * connection for each call and fills a DataTable. Before a query whose text names TB_UNIT_DIG or
 * TB_UNIT_HOST, it adds the FONT_SIZE or VOTING_NAME column if that column is missing. Most person
 * and image writes are only queued as GSQLiteCommand objects in m_sqliteCmdList. They reach the
 * file when insert_db, SaveAll or SaveAllIMG runs the list inside one transaction. Two image
 * writers instead use a connection kept in fields, which connectSqlite must open first and
 * closeSqlite releases. Card sign-in, ID exchange and font-size changes are written at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace Code.Sqlite
{
   /// <summary>
   /// Every connection this class opens is built from Filename, so set Filename before calling
   /// anything else.
   /// </summary>
   public sealed class DigSqlite
    {
        /// <summary>
        /// Only the parameterless GetTableTB_PERSON_INFO assigns this field. It keeps the whole
        /// person table here instead of returning it.
        /// </summary>
        private DataTable TB_PERSON_INFO = null;

        /// <summary>
        /// Full path of the database file. Methods that check it treat a length of 0 or 1 as no
        /// database: they show a message and return without queueing or writing anything.
        /// </summary>
        string m_filename = string.Empty;
        /// <summary>
        /// Pending writes. AddPersonInfo, UpdatePersonInfo, DeleteOneData, ExecuteSql(byte[], bool,
        /// string) and SaveLst_bmp(byte[], string) append to it. Nothing reaches the file until
        /// insert_db(), SaveAll or SaveAllIMG runs the list. insert_db(), deletecmd,
        /// CreateNewDataBase and CreateRootDataBase clear it.
        /// </summary>
        List<GSQLiteCommand> m_sqliteCmdList = new List<GSQLiteCommand>();


        /// <summary>
        /// 执行会议签到后，签到结果表的list
        /// </summary>
        public List<GSQLiteCommand> m_sqliteCmdList2 = new List<GSQLiteCommand>();


        /// <summary>
        /// Connection, builder and command shared by connectSqlite, closeSqlite,
        /// SaveLst_bmp(byte[], int, bool) and AddBMP. They stay null until connectSqlite runs, so
        /// those methods throw a NullReferenceException if they reach them before that.
        /// </summary>
        SQLiteConnection conn = null;
        SQLiteConnectionStringBuilder connstr = null;
        SQLiteCommand cmd = null;

        /// <summary>
        /// 获取或设置db文件的全路径
        /// </summary>
        public string Filename
        {
            get
            {
                return m_filename;
            }

            set
            {
                m_filename = value;
            }
        }

        /// <summary>
        /// 将字符串中的单引号转义，用于拼接到SQL语句中
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal: a'b becomes
            // a''b. Null comes back as null, which concatenation or string.Format turns into an
            // empty literal.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// 添加一个需要执行的 sqlitecmd 到 sqlitecmdlist
        /// </summary>
        /// <param name="sqlitecmd"></param>
        public void InsertIntoSQLiteCmdList(GSQLiteCommand sqlitecmd)
        {
            // Only queues the command; it runs later, when one of the batch runners executes the
            // list.
            m_sqliteCmdList.Add(sqlitecmd);
        }
        /// <summary>
        /// 添加一个需要执行的 sqlitecmd 到 sqlitecmdlist2
        /// </summary>
        /// <param name="sqlitecmd"></param>
        public void InsertIntoSQLiteCmdList2(GSQLiteCommand sqlitecmd)
        {
            // Works like InsertIntoSQLiteCmdList but fills the second, public list, which
            // insert_tb_result uses. insert_db(List) can run and clear such a list.
            m_sqliteCmdList2.Add(sqlitecmd);
        }

        #region 获取表中数据

        /// <summary>
        /// 获取文档表中数据
        /// </summary>
        public DataTable GetTableTB_PAGE()
        {
            // Rows come back ordered by ID, so callers get the pages in ID order.
            string sql = @"SELECT TITEL,TYPE,ID,BOX_X,BOX_Y,BOX_WIDTH,BOX_HEIGHT,FDATA,R,G,B,ISBACKIMAGE,ZOOM
                        FROM TB_PAGE ORDER BY ID;";
            return GetDataTable(sql);
        }

        /// <summary>
        /// 获取人员信息表
        /// </summary>
        public void GetTableTB_PERSON_INFO()
        {
                // This new table is replaced right away by whatever GetDataTable returns,
                // including its result on a failed query.
                TB_PERSON_INFO = new DataTable(); 
                string sql = "select * from TB_PERSON_INFO";

                TB_PERSON_INFO = GetDataTable(sql);
        }

        /// <summary>
        /// 获取人员信息表
        /// </summary>
        public DataTable GetTableTB_PERSON_INFO(string sqladd)
        {
            string sql = "select * from TB_PERSON_INFO ";
            // sqladd is raw SQL placed after WHERE: "ID=3" gives select * from TB_PERSON_INFO
            // where ID=3. Blank or whitespace text returns every row, and null throws on Trim.
            if(sqladd.Trim().Length>0)
            {
                sql += " where " + sqladd;
            }
            return GetDataTable(sql);
        }


        /// <summary>
        /// 获取人员图片对应的表
        /// </summary>
        public DataTable GetTableTB_PERSON_IMG(string sqladd)
        {
            string sql = "select * from TB_PERSON_IMG ";
            // Follows the same rule as the person query: blank text returns every image row, and
            // any other text becomes the WHERE condition exactly as written.
            if (sqladd.Trim().Length > 0)
            {
                sql += " where " + sqladd;
            }
            return GetDataTable(sql);
        }


        public void lineSqlite()
        {

            SQLiteConnection conn = new SQLiteConnection();
            SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
            connstr.DataSource = this.Filename;
            conn.ConnectionString = connstr.ToString();
            conn.Open();
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = conn;
        } 


        /// <summary>
        /// 向db插入
        /// </summary>
        public void InsertTB_PERSON_INFO(string db,string copydb)
        {
        }
        #region 工程与用户
        /// <summary>
        /// 获取工程信息表
        /// </summary>
        public DataTable GetTableTB_PROJECT_INFO(string path)
        {
            // The path is compared as a quoted literal, with its single quotes escaped by
            // EscapeSql.
            string sql = @"SELECT PROJECT_NAME,PROJECT_PATH,PROJECT_MEMO,PROJECT_ISLOCK
                        FROM TB_PROJECT_INFO WHERE PROJECT_PATH='"+EscapeSql(path)+"'";
            return GetDataTable(sql);
        }


        public DataTable GetTableTB_OPER_USER()
        {
            // Reads every operator user, with the password and role flags; no filter is applied.
            string sql = @"SELECT USER_NAME,PASSWD,ISPROJ,ISADMIN,ISCOMMON  
                        FROM TB_OPER_USER ;";
            return GetDataTable(sql);
        }

        #endregion
        /// <summary>
        /// 获取领导与单位表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_DIG()
        {

            // The query names TB_UNIT_DIG, so GetDataTable first makes sure that table has a
            // FONT_SIZE column.
            string sql = "select ID,NAME,POST,ABOUT,NATIONALITY,NATION,BIRTH_PLACE,BIRTH_DAY,GRADUATE_COLLEGE from TB_UNIT_DIG order by ID asc";
            return GetDataTable(sql);
        }

        public DataTable GetMicPhoto(int id)
        {
            // The id is an int, so it is formatted directly into the text. Because the query names
            // TB_UNIT_DIG, it also triggers the FONT_SIZE check in GetDataTable.
            string sql = "select PHOTO from TB_UNIT_DIG where ID = " + id.ToString();
            return GetDataTable(sql);
        }
        /// <summary>
        /// 获取领导与单位元素表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_DIG(int PAGE_ID)
        {
            // The LEFT JOIN keeps every element on the page even when no person has its ID. In
            // such a row B.name, B.job and B.introduction are null.
            string sql = string.Format(@"SELECT A.PAGE_ID,A.ID,A.X,A.Y,A.WIDTH,A.HEIGHT,A.ScaleVal,A.TAB_INDEX,A.IMG_TYPE,A.PHOTO,A.NATIONALITY,A.NATION,A.BIRTH_PLACE,A.BIRTH_DAY,A.GRADUATE_COLLEGE,A.MeetName,B.name,B.job,B.introduction,A.SHOWID,A.SHOWName,A.FONT_SIZE
                                FROM TB_UNIT_DIG A LEFT join  TB_PERSON_INFO B ON A.ID=B.ID WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);
        }

        /// <summary>
        /// 获取东道主表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_HOST(int PAGE_ID)
        {
            // rowid is SQLite's built-in row key. The query names TB_UNIT_HOST, so GetDataTable
            // first adds VOTING_NAME to files that lack it, and this column list still resolves.
            string sql = string.Format(@"SELECT rowid,PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,ADDR,PORT,BAK_ADDR,BAK_PORT, 
                                         ENGLISH,CHINESE,AGC,ANC,AFC,INPUT_VOICE,OUTPUT_VOICE,HIGHT_VOICE,LOWER_VOICE,INFRIA,SPEAKER,NEED_ICCARD,FORBID_VOTE,FORBID_SIGN,OPEN_IC_SERVER,SHOW_VERSION,WATERSERVER,
                                         ENABLE_SPEECH,FORBID_SPEECH,MUST_SIGN,FIRST_VALID,VOTE,ELECTION,RATING,SIGN_NUMBER,SHOW_NAME,SHOW_OFFICE,SHOW_BOTH,SET_BEGIN_ID,AGENT_SIGN,MIKE_MODE,MAX_TALL,VOTING_NAME
                                        FROM TB_UNIT_HOST WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);
        }

        /// <summary>
        ///  获取文本表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_TEXT(int PAGE_ID)
        {
            string sql = string.Format(@"SELECT PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,CONTEXT,FONT_NAME,FONT_SIZE,FONT_STYLE,FONT_COLOR,ISVER 
                                FROM TB_UNIT_TEXT WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);
        }

        /// <summary>
        /// 获取音量表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_VOLUME(int PAGE_ID)
        {
            string sql = string.Format(@"SELECT PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,CONTEXT,FONT_NAME,FONT_SIZE,FONT_STYLE,FONT_COLOR,ISVER,IP,ISMASTER 
                                FROM TB_UNIT_VOLUME WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);
        }

        /// <summary>
        /// 获取提示音表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_BEEP(int PAGE_ID)
        {
            string sql = string.Format(@"SELECT PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,OPEN 
                                FROM TB_UNIT_BEEP WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);
        }

        /// <summary>
        /// 获取话筒开关表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_SPEAK_CTRL(int PAGE_ID)
        {
            string sql = string.Format(@"SELECT PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,OPEN,TS
                                FROM TB_UNIT_SPEAK_CTRL WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);
        }
        /// <summary>
        /// 获取申请表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_APPLY(int PAGE_ID)
        {
            string sql = string.Format(@"SELECT PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX
                                FROM TB_UNIT_APPLY WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);
        }

        /// <summary>
        /// 获取动态文本表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_DYTEXT(int PAGE_ID)
        {
            string sql = string.Format(@"SELECT PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,CONTEXT,FONT_NAME,FONT_SIZE,FONT_STYLE,FONT_COLOR,ISVER ,MAIN_TYPE, SUB_TYPE, TOTAL_PEOPLE,MICID
                                FROM TB_UNIT_DYTEXT WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);
        }


        /// <summary>
        /// 获取标题表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_TITLE(int PAGE_ID)
        {
            var sql= string.Format(@"SELECT PAGE_ID,X,Y,WIDTH,HEIGHT,TEXT_WIDTH, TEXT_HEIGHT, TAB_INDEX,CONTEXT,BOXNUM,CONTEXT,IP,COMPOSITION FROM TB_UNIT_TITLE WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);

        }
        /// <summary>
        /// 动态标题文本数据
        /// </summary>
        public DataTable GetTableTITLE_FONT_INFO(int id)
        {
            // Filters on TAB_INDEX rather than on a page, and returns the rows in ID order.
            string sql = string.Format(@"SELECT TEXT,  FONT_STYLE, FONT_NAME, FONT_SIZE, FONT_WIDTH, FONT_HEIGHT, TAB_INDEX
                                FROM TITLE_FONT_INFO WHERE TAB_INDEX = {0} ORDER BY ID ASC", id);
            return GetDataTable(sql);
        }
        /// <summary>
        /// 获取动态标题图片数据
        /// </summary>
        public DataTable GetTableTB_UNIT_IMAGE(int PAGE_ID)
        {
            var sql = string.Format(@"SELECT PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,IMAGE FROM TB_UNIT_IMAGE WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);
        }
        
        /// <summary>
        /// 获取图片表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_DYIMAGE(int PAGE_ID)
        {
            // Elements whose MICID matches no person still appear, with b.id null. SQLite sorts
            // nulls first in ascending order, so those rows come before the matched ones.
            string sql = string.Format(@"SELECT a.PAGE_ID,a.X,a.Y,a.WIDTH,a.HEIGHT,a.TAB_INDEX,a.MICID, b.id FROM TB_UNIT_DYIMAGE a left join  TB_PERSON_INFO b on a.MICID=b.ID  WHERE a.PAGE_ID = {0} order by b.id;", PAGE_ID);
            return GetDataTable(sql);
        }
        /// <summary>
        /// 获取柱状图表表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_HISTOGRAM(int PAGE_ID)
        {
           string sql = string.Format(@"SELECT PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX ,subtype,ONE,TWO,THREE,FOUR,FIVE FROM TB_UNIT_HISTOGRAM WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);
        }
        /// <summary>
        /// 图标文本
        /// </summary>
        public DataTable GetTableHISTOGARM_PILLAR_INFO(int id)
        {
            // Same pattern as TITLE_FONT_INFO: rows are selected by TAB_INDEX and kept in ID
            // order.
            string sql = string.Format(@"SELECT TEXT, SHOW, R, G, B FROM HISTOGARM_PILLAR_INFO WHERE TAB_INDEX = {0} ORDER BY ID ASC", id);
            return GetDataTable(sql);
        }
        /// <summary>
        /// 饼状图
        /// </summary>
        public DataTable GetTableTB_UNIT_PIE(int PAGE_ID)
        {
            string sql = string.Format(@"SELECT PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,subtype,ONE,TWO,THREE,FOUR,FIVE FROM TB_UNIT_PIE WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);
        }
        /// <summary>
        /// 获取自定义按钮表数据
        /// </summary>
        public DataTable GetTableTB_UNIT_BUTTON(int PAGE_ID)
        {
            string sql = string.Format(@"SELECT PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,PUSH_CODE,RELEASE_CODE,B_DEFAULT,B_DEFINE,D_STRING,SIGN_NUM,PicPath,INTERVAL,BUTTON_NAME,PROJECT_TITLE,START_PROJECT_NAME,END_PROJECT_NAME,PROJECT_PAGEID,COLOR_R,COLOR_G,COLOR_B FROM TB_UNIT_BUTTON WHERE PAGE_ID = {0};", PAGE_ID);
            return GetDataTable(sql);
        }


        /// <summary>
        /// 获取Excel 配置表数据
        /// </summary>
        public DataTable GetTableEXCEL_SETUP()
        {
            string sql = string.Format(@"SELECT * FROM EXCEL_SETUP;");
            return GetDataTable(sql);
        }
        /// <summary>
        /// 投票备注表
        /// </summary>
        public DataTable GetTableVote_Notes(string where)
        {
            string sql = string.Format(@"SELECT * FROM VOTE_NOTES ");
            // The text is added straight after the SELECT, so it is a clause such as a WHERE.
            if (where.Trim() != "")
            {
                sql += where;
            }
            return GetDataTable(sql);
        }
        /// <summary>
        /// 获取项目文件管理界面数据
        /// </summary>
        public DataTable GetTabelProject_Page()
        {
            string sql = string.Format(@"SELECT * FROM TB_PROJECT_PAGE");
            return GetDataTable(sql);
        }

        #endregion

        #region 新建并保存记录

        /// <summary>
        /// 保存新建信息
        /// </summary>
        public void AddPersonInfo(int id, string type, string name, string sex, int qz, string language, string nation, string unit, string department, string position, string party, string delegation, string group, string birthday, string edu, string school, string specialty, string area, string religion, string num, string zuncheng,string about)
        {
            // Two commands are built: a TB_PERSON_INFO row and a TB_PERSON_IMG row with the same
            // ID and name. Later image updates by id or by name can then find a row to change.
            GSQLiteCommand g_sqliteCmd = new GSQLiteCommand();
            GSQLiteCommand g_sqliteCmd2 = new GSQLiteCommand();
            // With no usable file name, neither command is queued.
            if (Filename.Length <= 1)
            {
                MessageBox.Show(LanguageHelper.get("root_node_single_not_found_db"));
                return;
            }


            // Several parameter names differ from their columns. @qz fills vote_weight, @unit
            // company, @position job, @birthday brithday, @edu education, @school us_graduate,
            // @specialty major, @area region, @num zhenghao and @about introduction. `group` is an
            // SQL keyword and needs the backquotes; `type` is quoted the same way.
            g_sqliteCmd.GCommandText = "insert into TB_PERSON_INFO ( ID, `type`, name, sex, vote_weight, language, nation, company, department, job, party, delegation, `group`, brithday, education, us_graduate, major, region, religion, zhenghao, zuncheng,introduction)\n                         values(@id, @type, @name, @sex, @qz, @language, @nation, @unit, @department, @position, @party, @delegation, @group,\n                            @birthday, @edu, @school, @specialty, @area, @religion, @num, @zuncheng,@about)";
            g_sqliteCmd.ParametersAddWithValue("@id", id);
            g_sqliteCmd.ParametersAddWithValue("@type", type);
            g_sqliteCmd.ParametersAddWithValue("@name", name);
            g_sqliteCmd.ParametersAddWithValue("@sex", sex);
            g_sqliteCmd.ParametersAddWithValue("@qz", qz);
            g_sqliteCmd.ParametersAddWithValue("@language", language);
            g_sqliteCmd.ParametersAddWithValue("@nation", nation);
            g_sqliteCmd.ParametersAddWithValue("@unit", unit);
            g_sqliteCmd.ParametersAddWithValue("@department", department);
            g_sqliteCmd.ParametersAddWithValue("@position", position);
            g_sqliteCmd.ParametersAddWithValue("@party", party);
            g_sqliteCmd.ParametersAddWithValue("@delegation", delegation);
            g_sqliteCmd.ParametersAddWithValue("@group", group);
            g_sqliteCmd.ParametersAddWithValue("@birthday", birthday);
            g_sqliteCmd.ParametersAddWithValue("@edu", edu);
            g_sqliteCmd.ParametersAddWithValue("@school", school);
            g_sqliteCmd.ParametersAddWithValue("@specialty", specialty);
            g_sqliteCmd.ParametersAddWithValue("@area", area);
            g_sqliteCmd.ParametersAddWithValue("@religion", religion);
            g_sqliteCmd.ParametersAddWithValue("@num", num);
            g_sqliteCmd.ParametersAddWithValue("@zuncheng", zuncheng);
            g_sqliteCmd.ParametersAddWithValue("@about", about);
            // Queued only. The row exists in the file after insert_db(), SaveAll or SaveAllIMG
            // runs the list.
            InsertIntoSQLiteCmdList(g_sqliteCmd);

            g_sqliteCmd2.GCommandText = "insert into TB_PERSON_IMG (ID,head_pic,name) VALUES (@id,@head_pic,@name)";
            // The image row starts with head_pic false and no picture. SaveLst_bmp or
            // ExecuteSql(byte[], bool, string) later stores the picture and sets head_pic to 1.
            g_sqliteCmd2.ParametersAddWithValue("@head_pic", false);
            g_sqliteCmd2.ParametersAddWithValue("@id", id);
            g_sqliteCmd2.ParametersAddWithValue("@name", name);
            InsertIntoSQLiteCmdList(g_sqliteCmd2);
        }

        #endregion

        /// <summary>
        /// 判断这张卡是否已经签到
        /// </summary>
        /// <param name="icId"></param>
        public bool isICSign(string icId)
        {
            // True when some row has this card id and ic_sign equal to 1. A failed query yields no
            // rows, so it also gives false.
            string sql = string.Format(@"select * from TB_PERSON_INFO where iccardid='{0}' and ic_sign is not null and ic_sign='{1}'", EscapeSql(icId), 1);
            return this.GetDataTable(sql).Rows.Count > 0;
        }


        /// <summary>
        /// 判断这个人是否已经签到
        /// </summary>
        /// <param name="micId"></param>
        public bool isICSign(int micId)
        {
            // Same test, keyed on the person ID instead of the card id.
            string sql = string.Format(@"select * from TB_PERSON_INFO where ID='{0}' and ic_sign is not null and ic_sign='{1}'", micId, 1);
            return this.GetDataTable(sql).Rows.Count > 0;
        }

        /// <summary>
        /// 更新功能
        /// </summary>
        public void UpdatePersonInfo(int i, DataTable dt)
        {

            if (Filename.Length <= 1)
            {
                MessageBox.Show(LanguageHelper.get("root_node_single_not_found_db"));
                return;
            }


            // These locals only carry each cell value to its parameter. qz starts at 1.
            string type = ""; string name = ""; string sex = ""; int qz = 1; string language = ""; string nation = ""; string unit = ""; string department = "";
            string position = ""; string party = ""; string delegation = ""; string group = ""; string birthday = ""; string edu = ""; string school = "";
            string specialty = ""; string area = ""; string religion = ""; string num = ""; string zuncheng = ""; int id = 0;
            string about = "";
            // The ID cell must hold integer text, or int.Parse throws before any command is built
            // or queued.
            id = int.Parse(dt.Rows[i]["ID"].ToString());
            GSQLiteCommand g_sqliteCmd = new GSQLiteCommand();
            g_sqliteCmd.GCommandText = "update  TB_PERSON_INFO set ";

            // A SET item is added only for a column whose cell is not empty text and whose name
            // matches a case below; ID and any other column are skipped. A DBNull cell also prints
            // as empty text, so null cells leave the stored value unchanged.
            foreach (System.Data.DataColumn item in dt.Columns)
            {
                string strtemp = item.ColumnName;
                if (dt.Rows[i][strtemp].ToString() == "")
                    continue;

                switch (strtemp)
                {
                    case "type":
                        type = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "`type`=@type,";
                        g_sqliteCmd.ParametersAddWithValue("@type", type);
                        break;
                    case "name":
                        name = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "name=@name,";
                        g_sqliteCmd.ParametersAddWithValue("@name", name);
                        break;
                    case "sex":
                        sex = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "sex=@sex,";
                        g_sqliteCmd.ParametersAddWithValue("@sex", sex);
                        break;
                    // A value that is not an integer falls back to 1: "3" stores 3, "abc" stores
                    // 1.
                    case "vote_weight":
                        qz = 1;
                        if (ObjectType.IsInt(dt.Rows[i][strtemp].ToString()))
                        {
                            qz = int.Parse(dt.Rows[i][strtemp].ToString());
                        }
                        g_sqliteCmd.GCommandText += "vote_weight=@qz,";
                        g_sqliteCmd.ParametersAddWithValue("@qz", qz);
                        break;
                    case "language":
                        language = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "language=@language,";
                        g_sqliteCmd.ParametersAddWithValue("@language", language);
                        break;
                    case "nation":
                        nation = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "nation=@nation,";
                        g_sqliteCmd.ParametersAddWithValue("@nation", nation);
                        break;
                    case "company":
                        unit = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "company=@unit,";
                        g_sqliteCmd.ParametersAddWithValue("@unit", unit);
                        break;
                    case "department":
                        department = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "department=@department,";
                        g_sqliteCmd.ParametersAddWithValue("@department", department);
                        break;
                    case "job":
                        position = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "job=@position,";
                        g_sqliteCmd.ParametersAddWithValue("@position", position);
                        break;
                    case "party":
                        party = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "party=@party,";
                        g_sqliteCmd.ParametersAddWithValue("@party", party);
                        break;
                    case "delegation":
                        delegation = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "delegation=@delegation,";
                        g_sqliteCmd.ParametersAddWithValue("@delegation", delegation);
                        break;
                    case "group":
                        group = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "`group`=@group,";
                        g_sqliteCmd.ParametersAddWithValue("@group", group);
                        break;
                    case "brithday":
                        birthday = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "brithday=@birthday,";
                        g_sqliteCmd.ParametersAddWithValue("@birthday", birthday);
                        break;
                    case "education":
                        edu = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "education=@edu,";
                        g_sqliteCmd.ParametersAddWithValue("@edu", edu);
                        break;
                    case "us_graduate":
                        school = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "us_graduate=@school,";
                        g_sqliteCmd.ParametersAddWithValue("@school", school);
                        break;
                    case "major":
                        specialty = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "major=@specialty,";
                        g_sqliteCmd.ParametersAddWithValue("@specialty", specialty);
                        break;
                    case "region":
                        area = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "region=@area,";
                        g_sqliteCmd.ParametersAddWithValue("@area", area);
                        break;
                    case "religion":
                        religion = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "religion=@religion,";
                        g_sqliteCmd.ParametersAddWithValue("@religion", religion);
                        break;
                    case "zhenghao":
                        num = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "zhenghao=@num,";
                        g_sqliteCmd.ParametersAddWithValue("@num", num);
                        break;
                    case "zuncheng":
                        zuncheng = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "zuncheng=@zuncheng,";
                        g_sqliteCmd.ParametersAddWithValue("@zuncheng", zuncheng);
                        break;
                    case "introduction":
                        about = dt.Rows[i][strtemp].ToString();
                        g_sqliteCmd.GCommandText += "introduction=@about,";
                        g_sqliteCmd.ParametersAddWithValue("@about", about);
                        break;
                }
            }
            //去除末尾的逗号
            g_sqliteCmd.GCommandText = g_sqliteCmd.GCommandText.Remove(g_sqliteCmd.GCommandText.Length - 1, 1);
            // The WHERE is appended after the trailing comma is removed, which assumes at least
            // one SET item was added. Example: a row with ID 5, name A and every other cell empty
            // gives update  TB_PERSON_INFO set name=@name where id=@id, with @id bound to 5.
            g_sqliteCmd.GCommandText += " where id=@id";
            g_sqliteCmd.ParametersAddWithValue("@id", id);
            InsertIntoSQLiteCmdList(g_sqliteCmd);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="id"></param>
        public void DeleteOneData(int id)
        {
            // Queues deletes of the person row and its image row by the same id. Both run in the
            // same batch, so one commit removes the person and the picture together.
            GSQLiteCommand g_sqliteCmd1 = new GSQLiteCommand();
            GSQLiteCommand g_sqliteCmd2 = new GSQLiteCommand();
            string sql1 = "delete FROM TB_PERSON_INFO where id=@id";
            string sql2 = "delete FROM TB_PERSON_IMG where id=@id";
            g_sqliteCmd1.GCommandText = sql1;
            g_sqliteCmd2.GCommandText = sql2;
            g_sqliteCmd1.ParametersAddWithValue("@id", id);
            g_sqliteCmd2.ParametersAddWithValue("@id", id);
            InsertIntoSQLiteCmdList(g_sqliteCmd1);
            InsertIntoSQLiteCmdList(g_sqliteCmd2);
        }

        /// <summary>
        /// 添加一条插入结果表的语句到sqlitecmdlist2
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="detail"></param>
        /// <param name="pid"></param>
        public void insert_tb_result(int id, string name, string detail, int pid, bool IsSignVote)
        {
            // Goes to m_sqliteCmdList2, not the main queue, so insert_db(), SaveAll and SaveAllIMG
            // do not run it.
            GSQLiteCommand g_sqliteCmd = new GSQLiteCommand();
            string sql = "insert into TB_RESULT_INFO (id,name,detail,pid) values(@id,@name,@detail,@pid)";
            g_sqliteCmd.GCommandText = sql;
            g_sqliteCmd.ParametersAddWithValue("@id", id);
            g_sqliteCmd.ParametersAddWithValue("@name", name);
            g_sqliteCmd.ParametersAddWithValue("@detail", detail);
            g_sqliteCmd.ParametersAddWithValue("@pid", pid);
            InsertIntoSQLiteCmdList2(g_sqliteCmd);


        }

        /// <summary>
        /// 用于单位交换，现在交换成功后会自动签到
        /// </summary>
        /// <param name="inputId"></param>
        /// <param name="inputICCardId"></param>
        /// <param name="oldId"> 获得的是id，发送到其他软件</param>
        public bool exchangeID(int inputId,string inputICCardId,out int oldId)
        {
            // oldId stays -1 on every path that finds no card row or cannot parse its ID. Once
            // parsed, it holds the card's old ID even when the method returns false.
            oldId = -1;
            // The escaped card id is reused in every quoted statement below.
            string safeCardId = EscapeSql(inputICCardId);
            //获取原id
            DataTable temptable=this.GetDataTable("select ID,ic_sign from TB_PERSON_INFO where iccardid='" 
                + safeCardId 
                + "'");
            // No row means the card is not registered; the method logs this and returns false.
            if (temptable.Rows.Count > 0)
            {
                int resultoldId = -1;
                if (int.TryParse(temptable.Rows[0]["ID"]?.ToString(),out resultoldId))
                {
                    oldId = resultoldId;
                    //检查是否已签到
                    object icsign = temptable.Rows[0]["ic_sign"];
                    bool resultIsIcSign = false;
                    // DBNull prints as empty text, so null, empty and "0" all count as not signed.
                    // Any other value counts as signed.
                    if (icsign==null||string.IsNullOrEmpty(icsign.ToString())||icsign.ToString()=="0")
                    {
                        resultIsIcSign = false;
                    }
                    else
                    {
                        resultIsIcSign = true;
                    }
                    // Case 1: the card already belongs to inputId. A signed card returns true
                    // without writing. Otherwise ic_sign is set to 1 with the current time,
                    // formatted by the current culture, and the result is whether a row changed.
                    if (resultoldId == inputId)
                    {

                        if (resultIsIcSign)
                        {
                            return true; 
                        }

                        var signInSql = string.Format(@"update  TB_PERSON_INFO  set ic_sign='{0}',ic_sign_time='{1}' where ID='{2}' and iccardid='{3}'"
                              , 1,DateTime.Now.ToString(),inputId, safeCardId);
                         // This update and the later ones run through the database object of
                         // RootNodeSingle's current meeting. The lookups above use this object's
                         // Filename.
                         return RootNodeSingle.GetInstance().CurMeet.Sqlite.ExecuteSql(signInSql) > 0;
                  
                    }
                    //检查ID是否已使用
                    else
                    {
                       
                        // Case 2: another person already holds inputId, so the two IDs are
                        // swapped.
                        if (this.GetDataTable("select ID from TB_PERSON_INFO where ID='" + inputId.ToString() + "'").Rows.Count > 0)
                        {
                            {
                                // The swap parks one row on ID 9999 so the two IDs never clash
                                // mid-way. Example: the card row has ID 5 and inputId is 8; 8
                                // becomes 9999, then 5 becomes 8, then 9999 becomes 5.
                                string[] swapSteps = new string[] { "update TB_PERSON_INFO set ID='"+ "9999" + "' where ID='" + inputId.ToString() + "'", "update TB_PERSON_INFO set ID='" + inputId.ToString() + "' where ID='" + resultoldId.ToString() + "'", "update TB_PERSON_INFO set ID='" + resultoldId.ToString() + "'"+" where ID='"+"9999"+"'" };
                                //进行sql执行
                                SQLiteConnection conn = new SQLiteConnection();
                                SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
                                connstr.DataSource = Filename;
                                conn.ConnectionString = connstr.ToString();
                                conn.Open();
                                // The three updates share one transaction on a fresh connection.
                                // Each must change at least one row; the first that changes none
                                // stops the loop, and all of them are rolled back.
                                System.Data.Common.DbTransaction tran = conn.BeginTransaction();
                                bool result1 = false;
                                foreach (var temp in swapSteps)
                                {
                                    SQLiteCommand tempcmd = new SQLiteCommand();
                                    tempcmd.CommandText = temp;
                                    tempcmd.Connection = conn;
                                    if (tempcmd.ExecuteNonQuery() > 0)
                                    {
                                        result1 = true;
                                    }
                                    else
                                    {
                                        result1 = false;
                                        break;
                                    }
                                    tempcmd.Dispose();
                                }
                                if (result1)
                                {
                                    tran.Commit();
                                }
                                else
                                {
                                    tran.Rollback();
                                }
                                conn.Close();
                                conn.Dispose();
                                // After a committed swap the card holder has inputId. A signed
                                // card returns true; otherwise it is signed in the same way as in
                                // case 1.
                                if (result1)
                                {
                                    if (resultIsIcSign)
                                    {
                                        return true;
                                    }
                                    //更新签到数据
                                    var signInSql = string.Format(@"update  TB_PERSON_INFO  set ic_sign='{0}',ic_sign_time='{1}' where ID='{2}' and iccardid='{3}'"
                                          , 1, DateTime.Now.ToString(), inputId, safeCardId);
                                    bool resulttemp = RootNodeSingle.GetInstance().CurMeet.Sqlite.ExecuteSql(signInSql) > 0;

                                    if (!resulttemp)
                                    {
                                        LogHelper.WriteLog("注 ：update  TB_PERSON_INFO  set ic_sign='{0}',ic_sign_time='{1}' where ID='{2}' and iccardid='{3}' 失败");
                                    }

                                    return resulttemp;
                                }
                                else
                                {
                                    LogHelper.WriteLog("注：ID存在 交换失败");
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // Case 3: inputId is free. A signed card only moves to the new ID. An
                            // unsigned card is moved and signed in one statement, so both changes
                            // land together.
                            if (resultIsIcSign)
                            {                               
                                    string sql1 = string.Format(@"update  TB_PERSON_INFO  set ID='{0}' where iccardid='{1}'",
                                        inputId, safeCardId);
                                bool a = RootNodeSingle.GetInstance().CurMeet.Sqlite.ExecuteSql(sql1)>0;

                                if (!a)
                                {
                                    LogHelper.WriteLog("注：update  TB_PERSON_INFO  set ID='{0}' where iccardid='{1}'执行失败");
                                }
                                return a;
                            }
                            else
                            {

                                {
                                    //更新签到数据
                                    string sql1 = string.Format(@"update  TB_PERSON_INFO  set ID='{0}', ic_sign='{1}',ic_sign_time='{2}' where iccardid='{3}'",
                                        inputId, 1, DateTime.Now.ToString(), safeCardId);
                                   bool d= RootNodeSingle.GetInstance().CurMeet.Sqlite.ExecuteSql(sql1)>0;

                                    if (!d)
                                    {
                                        LogHelper.WriteLog("注：update  TB_PERSON_INFO  set ID='{0}', ic_sign='{1}',ic_sign_time='{2}' where iccardid='{3}'执行失败");
                                    }
                                    return d;
                                }
                            }
                        }
                    }
                }
                else
                {
                    LogHelper.WriteLog("注：转换Int失败");
                }
            }
            else
            {
                LogHelper.WriteLog("注：卡未用");
            }
            // Reached only when the card is unknown or its stored ID is not an integer.
            return false;
        }


        /// <summary>
        /// 检查TB_UNIT_DIG表，缺少“FONT_SIZE”列时进行添加
        /// </summary>
        /// <param name="mFilename"></param>
        public void readunitfont(string mFilename)
        {
            // Uses the path passed in, not Filename. GetDataTable calls this before every query
            // whose text mentions TB_UNIT_DIG, so the check runs once per such query.
            SQLiteConnection conn = new SQLiteConnection();
            SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
            connstr.DataSource = mFilename;
            conn.ConnectionString = connstr.ToString();
            conn.Open();
            SQLiteCommand DBContext = new SQLiteCommand();

            SQLiteCommand Command = new SQLiteCommand("PRAGMA table_info([TB_UNIT_DIG])", conn);
            SQLiteDataReader Reader = Command.ExecuteReader();

            bool isfre = false;
            while (Reader.Read())
            {
                //Reader[1]是列名,Reader[2]是数据类型
                string columnName = (string)Reader["name"];
                if (columnName == "FONT_SIZE")
                {
                    Trace.WriteLine(columnName);
                    isfre = true;
                    break;
                }
            }
            Reader.Close();
            if (isfre == false)
            {
                // Adds the column only when no row was named FONT_SIZE. Existing rows get null,
                // which GetCurFontSize and GetALLFontSize read as 12.
                SQLiteCommand fnpt = new SQLiteCommand("ALTER TABLE TB_UNIT_DIG ADD FONT_SIZE INT;", conn);
                fnpt.ExecuteNonQuery();
            }
            DBContext.Dispose();
            conn.Close();
            conn.Dispose();
        }

        /// <summary>
        /// 对Fontsize属性进行读写
        /// </summary>
        public void AddFontSiz(string mName, int mFontSize)
        {
            // Opens its own connection on Filename and finds the first person whose name equals
            // the text before the first line break in mName. It then writes mFontSize into
            // TB_UNIT_DIG for that person's ID. "A\r\nB" looks up name A. Without "\r\n", IndexOf
            // returns -1 and Substring throws.
            SQLiteConnection conn = new SQLiteConnection();
            SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
            connstr.DataSource = this.Filename;
            conn.ConnectionString = connstr.ToString();
            conn.Open();
            SQLiteCommand DBContext = new SQLiteCommand();
            //读ID
            mName = mName.Substring(0, mName.IndexOf("\r\n", 0));
            SQLiteCommand GetID = new SQLiteCommand(string.Format("SELECT * FROM TB_PERSON_INFO WHERE name = '{0}'", EscapeSql(mName)), conn);
            SQLiteDataReader DBReader = GetID.ExecuteReader();
            string f_ID = "";
            while (DBReader.Read())
            {
                f_ID = DBReader["ID"].ToString();
                Trace.WriteLine(f_ID);
                break;
            }
            DBReader.Close();
            // No person with that name: the connection is closed and nothing is written.
            if (f_ID == "")
            {
                DBContext.Dispose();
                conn.Close();
                conn.Dispose();
                return;
            }
            // Changes no row when TB_UNIT_DIG has no element with that ID.
            SQLiteCommand fnpt = new SQLiteCommand(string.Format("UPDATE TB_UNIT_DIG SET FONT_SIZE = '{0}' WHERE ID = '{1}';", mFontSize.ToString(), EscapeSql(f_ID)), conn);
            fnpt.ExecuteNonQuery();
            DBContext.Dispose();
            conn.Close();
            conn.Dispose();
        }

        /// <summary>
        /// 获取字体大小
        /// </summary>
        /// <param name="ID">按钮ID</param>
        /// <returns>12.30.。。</returns>
        public int GetCurFontSize(string ID)
        {
            SQLiteConnection conn = new SQLiteConnection();
            SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
            connstr.DataSource = this.Filename;
            conn.ConnectionString = connstr.ToString();
            conn.Open();
            SQLiteCommand DBContext = new SQLiteCommand();
            // Only the first matching row is read.
            SQLiteCommand Get_Font_Size = new SQLiteCommand(string.Format("SELECT * FROM TB_UNIT_DIG WHERE ID = '{0}';", EscapeSql(ID)), conn);
            SQLiteDataReader DBReader = Get_Font_Size.ExecuteReader();
            string f_ID = "";
            while (DBReader.Read())
            {
                f_ID = DBReader["FONT_SIZE"].ToString();
                Trace.WriteLine(f_ID);
                break;
            }
            // An empty value covers both a missing row and a null FONT_SIZE, and either gives the
            // default 12. A stored value must be integer text or int.Parse throws. FONT_SIZE 16
            // returns 16.
            if (f_ID != "")
            {
                DBReader.Close();
                DBContext.Dispose();
                conn.Close();
                conn.Dispose();
                return int.Parse(f_ID);
            }
            DBReader.Close();
            DBContext.Dispose();
            conn.Close();
            conn.Dispose();
            return 12;
        }

        /// <summary>
        /// 获取所有字体大小
        /// </summary>
        /// <returns>ID+size+</returns>
        public List<string> GetALLFontSize()
        {
            // Builds one "ID+size" string per TB_UNIT_DIG row, using 12 when the size is null. ID
            // 3 with a null size gives "3+12" and ID 4 with 20 gives "4+20". SetALLFontSize reads
            // this same format back.
            List<string> ALL_FontSize = new List<string>();
            SQLiteConnection conn = new SQLiteConnection();
            SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
            connstr.DataSource = this.Filename;
            conn.ConnectionString = connstr.ToString();
            conn.Open();
            SQLiteCommand DBContext = new SQLiteCommand();
            SQLiteCommand Get_Font_Size = new SQLiteCommand(string.Format("SELECT * FROM TB_UNIT_DIG;"), conn);
            SQLiteDataReader DBReader = Get_Font_Size.ExecuteReader();
            string s_temp = "";
            string f_ID = "";
            while (DBReader.Read())
            {
                f_ID = DBReader["ID"].ToString();
                s_temp += f_ID;
                s_temp += "+";
                if (DBReader["FONT_SIZE"].ToString() == "")
                {
                    s_temp += "12";
                }
                else
                {
                    s_temp += DBReader["FONT_SIZE"].ToString();
                }
                ALL_FontSize.Add(s_temp);
                Trace.WriteLine(s_temp);
                s_temp = string.Empty;
            }
            conn.Close();
            conn.Dispose();
            // The calling thread is blocked for three seconds before the list is returned.
            Thread.Sleep(3000);
            return ALL_FontSize;
        }

        /// <summary>
        /// 批量修改字体大小
        /// </summary>
        /// <param name="ALL_FontSize"></param>
        public bool SetALLFontSize(List<string> ALL_FontSize)
        {
            SQLiteConnection conn = new SQLiteConnection();
            SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
            connstr.DataSource = this.Filename;
            conn.ConnectionString = connstr.ToString();
            conn.Open();
            SQLiteCommand DBContext = new SQLiteCommand();
            SQLiteCommand fnpt = new SQLiteCommand();
            //获取最新的拼接字符串
            foreach (string mstr in ALL_FontSize)
            {
                if (mstr == "")
                {
                    ;
                }
                else
                {
                    // Each entry is split at its first '+': "3+14" sets FONT_SIZE 14 on ID 3.
                    // Empty entries are skipped. An entry without '+' makes Substring throw. The
                    // method returns true whenever no exception escapes.
                    string f_s = mstr.Substring(0, mstr.IndexOf("+", 0));
                    string f_1 = mstr.Substring(mstr.IndexOf("+", 0) + 1);
                    string f_ID = string.Empty;
                    fnpt = new SQLiteCommand(string.Format("UPDATE TB_UNIT_DIG SET FONT_SIZE = '{0}' WHERE ID = '{1}';", EscapeSql(f_1), EscapeSql(f_s)), conn);
                    fnpt.ExecuteNonQuery();
                }
            }
            DBContext.Dispose();
            conn.Close();
            conn.Dispose();
            return true;
        }
        /// <summary>
        /// 检查TB_UNIT_HOST表，缺少“VOTING_NAME”列时进行添加
        /// </summary>
        /// <param name="mFilename"></param>
        public void readVOTING_NAME(string mFilename)
        {
            // Same check as readunitfont, for the VOTING_NAME column of TB_UNIT_HOST; GetDataTable
            // runs it before any query that mentions that table. SQLite accepts BOOL as a declared
            // type and gives the new column numeric affinity.
            SQLiteConnection conn = new SQLiteConnection();
            SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
            connstr.DataSource = mFilename;
            conn.ConnectionString = connstr.ToString();
            conn.Open();
            SQLiteCommand DBContext = new SQLiteCommand();

            SQLiteCommand Command = new SQLiteCommand("PRAGMA table_info([TB_UNIT_HOST])", conn);
            SQLiteDataReader Reader = Command.ExecuteReader();

            bool isfre = false;
            while (Reader.Read())
            {
                //Reader[1]是列名,Reader[2]是数据类型
                string columnName = (string)Reader["name"];
                if (columnName == "VOTING_NAME")
                {
                    Trace.WriteLine(columnName);
                    isfre = true;
                    break;
                }
            }
            Reader.Close();
            if (isfre == false)
            {
                SQLiteCommand fnpt = new SQLiteCommand("ALTER TABLE TB_UNIT_HOST ADD VOTING_NAME BOOL;", conn);
                fnpt.ExecuteNonQuery();
            }
            DBContext.Dispose();
            conn.Close();
            conn.Dispose();
        }
        /// <summary>
        /// 通过SQL获取值
        /// </summary>
        public DataTable GetDataTable(string sSQL)
        {
            // Opens a new connection for each call and closes it after Fill, so the caller gets a
            // DataTable with no link to the file.
            DataTable dt = new DataTable();
            SQLiteConnection conn = new SQLiteConnection();
            try
            {

                // A plain substring test on the SQL text. Any query naming these tables, even in a
                // join or a WHERE, first runs the column check, which opens and closes its own
                // connection.
                if (sSQL.Contains("TB_UNIT_HOST"))
                {
                    readVOTING_NAME(Filename);
                }
                if (sSQL.Contains("TB_UNIT_DIG"))
                {
                    readunitfont(Filename);
                }
                SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
                connstr.DataSource = Filename;
                conn.ConnectionString = connstr.ToString();
                conn.Open();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandText = sSQL;
                cmd.Connection = conn;
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                dt = new DataTable();
                adapter.Fill(dt);
                cmd.Dispose();
                conn.Close();
                conn.Dispose();

            }
            catch (Exception e)
            {
                // On any failure, including one in the column checks, the error is logged and dt
                // is returned as it stands, usually empty. Callers such as isICSign then see zero
                // rows.
                Console.WriteLine(e.ToString());
                LogHelper.WriteLog(e);
                conn.Dispose();
            }
            return dt;
        }

        /// <summary>
        /// 执行单条SQL
        /// </summary>
        /// <param name="sSQL"></param>
        public int ExecuteSql(string sSQL)
        {
            // Returns the number of changed rows. Errors are not caught and reach the caller.
            SQLiteConnection conn = new SQLiteConnection();
            SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
            connstr.DataSource = Filename;
            conn.ConnectionString = connstr.ToString();
            conn.Open();
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.CommandText = sSQL;
            cmd.Connection = conn;
            int result = cmd.ExecuteNonQuery();

            cmd.Dispose();
            conn.Close();
            conn.Dispose();
            return result;
        }

        /// <summary>
        /// 获取表
        /// </summary>
        public DataTable GetTableList()
        {
            DataTable dt = new DataTable();
            SQLiteConnection conn = new SQLiteConnection();
            SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
            connstr.DataSource = Filename;
            conn.ConnectionString = connstr.ToString();
            conn.Open();
            // Returns the provider's Tables schema collection, narrowed by the restriction array,
            // instead of querying sqlite_master directly.
            dt = conn.GetSchema("Tables", new string[] { null, "dig", null, null });
            conn.Close();
            conn.Dispose();
            return dt;
        }

        public void connectSqlite()
        {
            // Fills the shared fields and opens the connection on Filename. SaveLst_bmp(byte[],
            // int, bool) and AddBMP need this first, and closeSqlite releases it.
            conn = new SQLiteConnection();
            connstr = new SQLiteConnectionStringBuilder();
            cmd = new SQLiteCommand();

            connstr.DataSource = Filename;
            conn.ConnectionString = connstr.ToString();
            conn.Open();
        }

        public void ExecuteSql(byte[] image,bool isid,string filename)
        {
            // This overload only queues an update. With isid true, filename is matched against the
            // id column; otherwise against name. Either way head_pic becomes 1.
            string sql_01 = "";
            if (isid)
            {
                 sql_01 = "update TB_PERSON_IMG SET picture=@image,head_pic=1 where id=@filename";
            }
            else
            {
                 sql_01 = "update TB_PERSON_IMG SET picture=@image,head_pic=1 where name=@filename";
            }
            GSQLiteCommand g_sqliteCmd = new GSQLiteCommand();
            g_sqliteCmd.GCommandText = sql_01;
            g_sqliteCmd.ParametersAddWithValue("@image", image);
            g_sqliteCmd.ParametersAddWithValue("@filename", filename);
            InsertIntoSQLiteCmdList(g_sqliteCmd);
        }

        public void closeSqlite()
        {
            // Disposes the shared command, clears the builder and closes the shared connection
            // that connectSqlite opened.
            cmd.Dispose();
            connstr.Clear();
            conn.Close();
            conn.Dispose();
        }




        #region 批量导入时 批量保存图片
        /// <summary>
        /// 保存图片到图片文件夹
        /// </summary>
        /// <param name="image"></param>
        public void SaveLst_bmp(byte[] image, string name)
        {
     
            if (Filename.Length <= 1)
            {
                MessageBox.Show(LanguageHelper.get("root_node_single_not_found_db"));
                return;
            }
            string sql = "";
            GSQLiteCommand g_sqliteCmd = new GSQLiteCommand();
            // The subquery looks up the person's ID by name. If several people share the name,
            // SQLite uses the first row it finds. If none matches, the id is null and no image row
            // changes.
            sql = "update TB_PERSON_IMG SET picture=@image,head_pic=1 where id=(select ID from TB_PERSON_INFO where name=@name)";
            g_sqliteCmd.GCommandText = sql;
            g_sqliteCmd.ParametersAddWithValue("@image", image);
            g_sqliteCmd.ParametersAddWithValue("@name", name);
            InsertIntoSQLiteCmdList(g_sqliteCmd);
        }

        /// <summary>
        /// 批保存图片
        /// </summary>
        /// <param name="image"></param>
        /// <param name="id"></param>
        /// <param name="iscontan"></param>
        public void SaveLst_bmp(byte[] image,int id,bool iscontan)
        {
       
            if (Filename.Length <= 1)
            {
                MessageBox.Show(LanguageHelper.get("root_node_single_not_found_db"));
                return;
            }
            // Unlike the overload above, this runs at once on the shared cmd and conn, so
            // connectSqlite must have run. head_pic takes iscontan as given.
            string sql = "update TB_PERSON_IMG SET picture=@image,head_pic=@head_pic where id=@id";
            cmd.CommandText = sql;
            cmd.Parameters.Add(new SQLiteParameter("@image", image));
            cmd.Parameters.Add(new SQLiteParameter("@head_pic", iscontan));
            cmd.Parameters.Add(new SQLiteParameter("@id", id));
            cmd.Connection = conn;
            cmd.ExecuteNonQuery();
        }

        public void AddBMP(byte[] image, int id, bool pic,string name)
        {
     
            if (Filename.Length <= 1)
            {
                MessageBox.Show(LanguageHelper.get("root_node_single_not_found_db"));
                return;
            }
            // Inserts a new image row right away on the shared connection and prints the
            // changed-row count to the console.
            string sql = "insert into TB_PERSON_IMG (picture,id,head_pic,name) values(@image,@id,@head_pic,@name)";
            cmd.CommandText = sql;
            cmd.Parameters.Add(new SQLiteParameter("@image", image));
            cmd.Parameters.Add(new SQLiteParameter("@head_pic",pic));
            cmd.Parameters.Add(new SQLiteParameter("@id", id));
            cmd.Parameters.Add(new SQLiteParameter("@name", name));
            cmd.Connection = conn;
            Console.WriteLine(cmd.ExecuteNonQuery());
        }

        #endregion

        #region 关于 工程文件 创建 数据库
        public void CreateNewDataBase()
        {
            try
            {
                // Drops the queued commands, then replaces any existing file at Filename with the
                // bytes of the DataTemplete resource. Errors are logged and shown in a message box
                // instead of being thrown.
                m_sqliteCmdList.Clear();
             
                Filename =Filename;
                if (File.Exists(Filename))
                {
                    File.Delete(Filename);
                }
                FileStream fs = File.Create(Filename);
                fs.Write(Code.Properties.Resources.DataTemplete, 0, Code.Properties.Resources.DataTemplete.Count());
                fs.Close();
                fs.Dispose();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                LogHelper.WriteLog(e);
                MessageBox.Show(e.ToString());
            }



        }

        public void CreateRootDataBase()
        {
            try
            {
                // Same as CreateNewDataBase, but the file gets the bytes of the root resource.
                m_sqliteCmdList.Clear();

                Filename = Filename;
                if (File.Exists(Filename))
                {
                    File.Delete(Filename);
                }
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                //创建文件
                using (FileStream fs = File.Create(Filename))
                {
                    fs.Write(Code.Properties.Resources.root, 0, Code.Properties.Resources.root.Count());
                    
                }
                stopwatch.Stop();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                LogHelper.WriteLog(e);
                MessageBox.Show(e.ToString());
            }

           

        }



        public bool SchemaExist(string tableName)
        {
            // True when sqlite_master lists a table with that name. The using blocks close the
            // reader and the connection on the early return too.
            string sql = String.Format("SELECT * FROM 'sqlite_master' WHERE type='table' and name='{0}'", EscapeSql(tableName));
            using (SQLiteConnection con = new SQLiteConnection())
            {
                SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
                connstr.DataSource = Filename;
                con.ConnectionString = connstr.ToString();
                con.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Connection = con;
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool CreateSchema(string commandText)
        {
            // A failed command throws in ExecuteSql. DDL such as CREATE TABLE reports 0 changed
            // rows, which is a success.
            if (ExecuteSql(commandText) < 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        public void deletecmd()
        {
            // Drops every queued command without running it.
            m_sqliteCmdList.Clear();
            Filename = Filename;
        }

        /// <summary>
        /// 删除一个.db文件，生成新的.db文件
        /// </summary>
        public void Clean()
        {
            // Like CreateNewDataBase, this rewrites the file from DataTemplete. Here the queue is
            // kept, errors are not caught, and the elapsed milliseconds go to Trace.
            if (File.Exists(Filename))
            {
                File.Delete(Filename);
            }
            //创建系统初始模板数据库
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            //创建文件
            using (FileStream fs = File.Create(Filename))
            {
                fs.Write(Code.Properties.Resources.DataTemplete, 0, Code.Properties.Resources.DataTemplete.Count());
            }
            stopwatch.Stop();
            Trace.WriteLine(stopwatch.ElapsedMilliseconds);
        }

        /// <summary>
        /// 执行插入操作到db，list
        /// </summary>
        public void insert_db()
        {
            //初始化数据库连接
            SQLiteConnection conn = new SQLiteConnection();
            SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
            connstr.DataSource = Filename;
            conn.ConnectionString = connstr.ToString();
            conn.Open();
            // Commands on this connection join the open transaction, so the whole queue commits at
            // once. If one throws, the exception leaves before Commit: nothing from the batch is
            // committed and the queue keeps its commands.
            System.Data.Common.DbTransaction tran = conn.BeginTransaction();
            foreach (var temp in m_sqliteCmdList)
            {
                temp.SQLiteCommand.Connection = conn;
                temp.SQLiteCommand.ExecuteNonQuery();
            }
            // The queue is cleared before the commit, and both happen only after every command ran
            // without error.
            m_sqliteCmdList.Clear();
            tran.Commit();
            conn.Close();
            conn.Dispose();
        }

        public void insert_db(List<GSQLiteCommand> m_cmdlst)
        {
            //初始化数据库连接
            SQLiteConnection conn = new SQLiteConnection();
            SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
            connstr.DataSource = Filename;
            conn.ConnectionString = connstr.ToString();
            conn.Open();
            // Same batch run for a list the caller supplies, such as m_sqliteCmdList2; that list
            // is cleared as well.
            System.Data.Common.DbTransaction tran = conn.BeginTransaction();
            foreach (var temp in m_cmdlst)
            {
                temp.SQLiteCommand.Connection = conn;
                temp.SQLiteCommand.ExecuteNonQuery();
            }
            m_cmdlst.Clear();
            tran.Commit();
            conn.Close();
            conn.Dispose();

            
        }

        /// <summary>
        /// 保存会议的方法
        /// </summary>
        public int SaveAllIMG(Form frmParent)
        {
            // resultvalue sums the changed rows of each command that succeeds: commands changing
            // 1, 1 and 2 rows return 4. A failure outside the per-command catch returns 0.
            int resultvalue = 0;
            //创建进度条窗体
            ProgressBar _bar = new ProgressBar();

            _bar.StartPosition = FormStartPosition.Manual;
            _bar.DesktopLocation = Utility.GetParentCenterPoint(frmParent, _bar);

            _bar.Show();
            // Spins on the calling thread until the progress form reports IsOK. DoEvents then
            // processes pending messages once before the long loop starts.
            do
            {
                //不停的轮询检查_bar将是否初始化完成
                //我试了一下如果直接用一下 _bar.SetBarMaxValue(m_sqlitecmdlist.Count)；进行设置，有时候会报错
            }
            while (_bar.IsOK == false);
            //刷新界面
            Application.DoEvents();

            // The bar advances one step per successful command.
            _bar.SetBarMaxValue(m_sqliteCmdList.Count);


            SQLiteConnection conn = new SQLiteConnection();
            try
            {


                SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
                connstr.DataSource = Filename;
                conn.ConnectionString = connstr.ToString();
                //确保打开数据库
                while (true)
                {
                    // Retries Open once a second until it succeeds, so a busy file delays the save
                    // instead of failing it.
                    try
                    {
                        conn.Open();
                        break;
                    }
                    catch (Exception)
                    {
                        //如果数据库被占用，暂停1s
                        Thread.Sleep(1000);
                    }
                }

                System.Data.Common.DbTransaction tran = conn.BeginTransaction();
                GSQLiteCommand remaincomand = null;
                foreach (var temp in m_sqliteCmdList)
                {
                    temp.SQLiteCommand.Connection = conn;

                    // A failing command is logged and skipped without advancing the bar. The rest
                    // of the batch still runs and commits.
                    try
                    {
                        resultvalue += temp.SQLiteCommand.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                        LogHelper.WriteLog(e);
                        remaincomand = temp;
                        continue;
                    }

                    // Only commands that ran are disposed; the remembered failed command is rerun
                    // after the commit.
                    temp.SQLiteCommand.Dispose();

                    _bar.BarPerformStep();


                }

                // A failed command is logged and skipped, and only the last one is remembered.
                // After the commit it is tried once more outside the transaction.
                if (remaincomand != null)
                {
                    //最后保存成功一次
                    tran.Commit();
                    // Its row count is not added to resultvalue. An exception here goes to the
                    // outer catch, which returns 0.
                    remaincomand.SQLiteCommand.ExecuteNonQuery();
                }
                else
                    tran.Commit();
                conn.Close();
                conn.Dispose();


                _bar.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                LogHelper.WriteLog(e);
                _bar.Close();
                conn.Close();
                conn.Dispose();
                return 0;
            }
            // The queue is not cleared here; the commands that succeeded were disposed as they
            // ran.
            return resultvalue;
        }

        public void SaveAll(Form frmParent)
        {
            // Same batch run as SaveAllIMG, without a row count. Any failing command ends the
            // loop. Disposing conn in the catch drops the uncommitted transaction, so nothing from
            // the batch is saved.
            ProgressBar _bar = new ProgressBar();
            SQLiteConnection conn = new SQLiteConnection();

            try
            {
                _bar.StartPosition = FormStartPosition.Manual;
                _bar.DesktopLocation = Utility.GetParentCenterPoint(frmParent, _bar);

                _bar.Show();
                do
                {
                    //不停的轮询检查_bar将是否初始化完成
                    //我试了一下如果直接用一下 _bar.SetBarMaxValue(m_sqlitecmdlist.Count)；进行设置，有时候会报错
                }
                while (_bar.IsOK == false);
                //刷新界面
                Application.DoEvents();

                _bar.SetBarMaxValue(m_sqliteCmdList.Count);


                SQLiteConnectionStringBuilder connstr = new SQLiteConnectionStringBuilder();
                connstr.DataSource = Filename;
                conn.ConnectionString = connstr.ToString();
                conn.Open();
                System.Data.Common.DbTransaction tran = conn.BeginTransaction();
                foreach (var temp in m_sqliteCmdList)
                {
                    temp.SQLiteCommand.Connection = conn;
                    temp.SQLiteCommand.ExecuteNonQuery();
                    temp.SQLiteCommand.Dispose();


                    _bar.BarPerformStep();


                }
                // m_sqliteCmdList is not cleared here.
                tran.Commit();
                conn.Close();
                conn.Dispose();
                _bar.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                LogHelper.WriteLog(e);
                _bar.Close();
                conn.Dispose();
            }
        }
    }
}
