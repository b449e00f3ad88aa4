/*
 * Lists the current meeting's sign-in and voting records and lets the user view, delete, clear and
 * export them. On load, each SignVoteList entry becomes a row whose date column holds the
 * dictionary key. GetSelectDT later uses that key as a prefix on TB_RESULT.time to fetch the
 * per-person rows, which SignDetailFrm shows and export merges. Export counts each raw option,
 * fills in missing options through the Create* helpers and builds percentage rows with
 * CreateCountDataRow. Mode and option values are stored as Chinese literals and are localized only
 * for display, so code that compares list text must compare against the localized form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Code;
using Excel;

namespace DrawTools
{
    public partial class SignListFrm : Form
    {
        /// <summary>
        /// The owning main form; the in-memory SignVoteList that the list is built from and pruned
        /// from is reached through it.
        /// </summary>
        private BMainFrm mfrm;
        /// <summary>
        /// Reached only for its Sqlite access; every query and delete in this form goes through
        /// CurMeet.Sqlite on this instance.
        /// </summary>
        RootNodeSingle m_RootNodeSingle = RootNodeSingle.GetInstance();
        /// <summary>
        /// Set by the caller before the form loads; when true, the load handler opens the detail
        /// view of the last record and then closes this list.
        /// </summary>
        public bool showVotingResult = false;
        public SignListFrm(BMainFrm mfrm)
        {
            // Controls must exist before SetLang can apply localized text to them, so this call
            // comes first.
            InitializeComponent();
            LanguageHelper.SetLang(LanguageHelper.LANG, this, GetType());
            this.mfrm = mfrm;
        }

        /// <summary>
        /// 加载表决清单列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SignListFrm_Load(object sender, EventArgs e)
        {

            //签到清单列表绑定
            if (mfrm.RootNodeSingle.CurMeet.Comargs.SignVoteList.Count > 0)
            {
                // Row numbers start at 1 and follow dictionary enumeration order. They are display
                // text only and are not renumbered after a delete.
                int count = 1;
                foreach (var each in mfrm.RootNodeSingle.CurMeet.Comargs.SignVoteList)
                {
                    // Column order matters elsewhere: sub-item 0 is the number, 1 the name, 2 the
                    // SignVoteList key (the date) and 3 the localized mode text.
                    ListViewItem item = new ListViewItem(count.ToString());
               
                    // An empty name falls back to the localized sign-in label, so the name column
                    // is never blank.
                    string discussionName = each.Value.discussionName.Trim();
                    if(!string.IsNullOrEmpty(discussionName))
                    {
                        item.SubItems.Add(discussionName);
                    }
                    else
                    {
                        item.SubItems.Add(LanguageHelper.get("button_set_cb_sign"));
                    }
                    // The key is shown as-is; buttonView_Click, ShowVotingResult, delete and
                    // export read it back from sub-item 2 as the time prefix.
                    item.SubItems.Add((each.Key ?? ""));
                    // The stored mode is a Chinese literal; getTextByMode turns it into the
                    // display text, and a null mode becomes an empty string.
                    item.SubItems.Add(getTextByMode(each.Value.mode ?? ""));
                    listView_SignVote.Items.Add(item);
                    count++;
                }

                // The automatic result display runs only when at least one row was added, so
                // ShowVotingResult can rely on a last item existing.
                if(showVotingResult!=false)
                {
                    ShowVotingResult();
                }
            }
        }

        /// <summary>
        /// 根据模式获取文本
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string getTextByMode(string text)
        {
            // Maps a stored mode literal to its localized label. Any value not listed is returned
            // unchanged, so unknown modes still show their raw text.
            switch (text)
            {
                case "投票":
                    return LanguageHelper.get("button_set_cb_vote");
                case "选举":
                    return LanguageHelper.get("button_set_cb_xuanju");
                case "评级":
                    return LanguageHelper.get("button_set_cb_pj");
                case "签到":
                    return LanguageHelper.get("button_set_cb_sign");
                case "投影":
                    return LanguageHelper.get("button_set_cb_shadow");
                case "会议":
                    return LanguageHelper.get("button_set_cb_conf");
                default:
                    return text;
            }
        }

        /// <summary>
        /// 根据设置选项获取文本
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string getTextBySetup(string text)
        {
            // Maps stored option and status literals (the detail values and the summary row keys)
            // to localized labels. Unknown values pass through unchanged, so custom option text
            // reaches the export as stored.
            switch (text)
            {
                case "赞成":
                    return LanguageHelper.get("draw_histogram_agree");
                case "反对":
                    return LanguageHelper.get("draw_histogram_disagree");
                case "弃权":
                    return LanguageHelper.get("draw_histogram_giveup");
                case "已签到":
                    return LanguageHelper.get("draw_histogram_already_sign");
                case "未签到":
                    return LanguageHelper.get("draw_histogram_never_sign");
                case "第一候选人":
                    return LanguageHelper.get("draw_histogram_one_man");
                case "第二候选人":
                    return LanguageHelper.get("draw_histogram_two_man");
                case "第三候选人":
                    return LanguageHelper.get("draw_histogram_three_man");
                case "第四候选人":
                    return LanguageHelper.get("draw_histogram_four_man");
                case "第五候选人":
                    return LanguageHelper.get("draw_histogram_five_man");
                case "第一级":
                    return LanguageHelper.get("draw_histogram_one_level");
                case "第二级":
                    return LanguageHelper.get("draw_histogram_two_level");
                case "第三级":
                    return LanguageHelper.get("draw_histogram_three_level");
                case "第四级":
                    return LanguageHelper.get("draw_histogram_four_level");
                case "第五级":
                    return LanguageHelper.get("draw_histogram_five_level");
                case "通过！":
                    return LanguageHelper.get("draw_histogram_pass");
                case "已表决":
                    return LanguageHelper.get("sign_detail_frm_already_vote");
                case "未表决":
                    return LanguageHelper.get("sign_detail_frm_no_vote");
                case "总数":
                    return LanguageHelper.get("sign_detail_frm_total");
                default:
                    return text;
            }
        }
        private DataTable GetSelectDT(string time)
        {
            // This empty table is replaced right away by the query result.
            DataTable dbIntoDT = new DataTable();
            // TB_RESULT_INFO rows are joined to their parent TB_RESULT through pid = rowid. The
            // time filter is a LIKE prefix match, so a key "abc" matches any time starting with
            // "abc". Single quotes in the key are doubled before the key is placed in the SQL
            // text. Rows without a name are excluded. The result columns are id, name, detail and
            // mode, and the export loops depend on these.
            dbIntoDT = m_RootNodeSingle.CurMeet.Sqlite.GetDataTable("select b.id,b.name,b.detail,a.mode from TB_RESULT_INFO b left join TB_RESULT a on a.rowid=b.pid where a.time like '" + (time ?? "").Replace("'", "''") + "%' and b.name is not null");
            Trace.WriteLine("调用SignDetailFrm 给dt赋值——前：" + dbIntoDT.Rows.Count.ToString() );
            return dbIntoDT;
        }

        /// <summary>
        /// 查看清单详细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonView_Click(object sender, EventArgs e)
        {
            try
            {
                // At most one item can be selected because MultiSelect is off in the designer, so
                // SelectedItems[0] is the whole selection.
                if (listView_SignVote.SelectedItems.Count > 0)
                {
                    SignDetailFrm peopleInfo = null;
                    //添加读取数据库签到结果数据到datatable的信息
                    DataTable dbIntoDT = new DataTable();

                    // The date key in sub-item 2 selects the database rows. The name read on the
                    // next line is only traced.
                    string selectTime = listView_SignVote.SelectedItems[0].SubItems[2].Text;
                    string selectdiscussionName =listView_SignVote.SelectedItems[0].SubItems[1].Text;
                    Trace.WriteLine("打印time：" + selectTime);
                    Trace.WriteLine("打印dn：" + selectdiscussionName);
                    dbIntoDT= GetSelectDT(selectTime);

                    // Sub-item 3 holds localized text, so the literal is localized before
                    // comparing; comparing with the raw literal would fail in any language but
                    // Chinese.
                    if (listView_SignVote.SelectedItems[0].SubItems[3].Text == getTextByMode("签到"))
                    {
                        // The detail form gets the row number text, whether this is a sign-in
                        // record, and the fetched rows.
                        peopleInfo = new SignDetailFrm(listView_SignVote.SelectedItems[0].SubItems[0].Text, true, dbIntoDT);
                    }
                    else
                    {
                        peopleInfo = new SignDetailFrm(listView_SignVote.SelectedItems[0].SubItems[0].Text, false, dbIntoDT);
                    }

                    //添加选中样式
                    this.listView_SignVote.FocusedItem.BackColor = SystemColors.Highlight;

                    // 选取form展示的位置
                    var screenPoint = new System.Drawing.Point();
                    // Places the dialog with its left edge at this form's horizontal center and
                    // its top level with this form's top. StartPosition must be Manual for
                    // DesktopLocation to take effect.
                    screenPoint.X = Location.X + Width / 2;
                    screenPoint.Y = Location.Y ;
                    peopleInfo.DesktopLocation = screenPoint;
                    peopleInfo.StartPosition = FormStartPosition.Manual;

                    // Sub-item 1 is never empty after load because of the fallback name, so in
                    // practice the dialog title is always the record name.
                    string title = listView_SignVote.SelectedItems[0].SubItems[1].Text;
                    if (!string.IsNullOrEmpty(title))
                    {
                        peopleInfo.Text = title;
                    }

                    // Modal: the list stays blocked until the detail form closes. Any exception on
                    // the way is shown in full in a message box.
                    peopleInfo.ShowDialog();

                }
                else
                {
                    MessageBox.Show(LanguageHelper.get("sign_ist_frm_select_one_row_see"));
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 显示投票结果
        /// </summary>
        private void ShowVotingResult()
        {
            // Does the same work as the view button, but for the last list item instead of the
            // selection, and closes this list afterwards.
            try
            {
                SignDetailFrm peopleInfo = null;
                //添加读取数据库签到结果数据到datatable的信息
                DataTable dbIntoDT = new DataTable();

                // The last item is the most recently enumerated record. The load handler calls
                // this method only when the list is not empty, so the index Count - 1 is never
                // negative.
                string selectTime = listView_SignVote.Items[listView_SignVote.Items.Count-1].SubItems[2].Text;
                string selectdiscussionName = listView_SignVote.Items[listView_SignVote.Items.Count - 1].SubItems[1].Text;
                dbIntoDT = GetSelectDT(selectTime);

                // As in buttonView_Click, the comparison uses the localized sign-in label because
                // sub-item 3 holds display text.
                if (listView_SignVote.Items[listView_SignVote.Items.Count - 1].SubItems[3].Text == getTextByMode("签到"))
                {
                    peopleInfo = new SignDetailFrm(listView_SignVote.Items[listView_SignVote.Items.Count - 1].SubItems[0].Text, true, dbIntoDT);
                }
                else
                {

                    peopleInfo = new SignDetailFrm(listView_SignVote.Items[listView_SignVote.Items.Count - 1].SubItems[0].Text, false, dbIntoDT);
                }

                // 选取form展示的位置
                var screenPoint = new System.Drawing.Point();
                // The position comes from the WPF work area, not from this form. For a 1920×1040
                // work area, X = (int)(1.5 × 1920) = 2880 and Y = (int)(0.1 × 1040) = 104.
                screenPoint.X = (int)(1.5 * System.Windows.SystemParameters.WorkArea.Size.Width);
                screenPoint.Y = (int)(0.1 * System.Windows.SystemParameters.WorkArea.Size.Height);
                peopleInfo.DesktopLocation = screenPoint;
                peopleInfo.StartPosition = FormStartPosition.Manual;

                

                // ShowDialog blocks, so the list closes only after the user dismisses the result
                // view.
                peopleInfo.ShowDialog();
                this.Close();

            }
            catch (Exception ex)
            {

                // Unlike the view button, only the exception message is shown here, not the full
                // exception.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 打开路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttnOpenPath_Click(object sender, EventArgs e)
        {
            // Opens Explorer on VoteNote\<row number>.xls under the application folder with that
            // file selected. Both the folder and the file are checked first, so Explorer is
            // started only for a file that exists.
            try
            {
                if (listView_SignVote.SelectedItems.Count > 0)
                {
                    // The file name is the row number from sub-item 0, so it depends on the list
                    // order at load time.
                    string FilePath = Application.StartupPath + "\\VoteNote";
                    if (!Directory.Exists(FilePath))
                    {
                        MessageBox.Show(LanguageHelper.get("sign_ist_frm_vote_mark_folder_not_exist"), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Highlights the acted-on row; the SelectedIndexChanged handler resets this
                    // colour on the next selection change.
                    this.listView_SignVote.FocusedItem.BackColor = SystemColors.Highlight;
                    ProcessStartInfo ExplorerFile = new ProcessStartInfo("Explorer.exe");
                    ExplorerFile.Arguments = FilePath;
                    //添加启动完整文件路径 文件可以不存在闪退问题
                    ExplorerFile.Arguments = "/select," + FilePath + "\\" + listView_SignVote.SelectedItems[0].SubItems[0].Text + ".xls";

                    // If the file is missing, the full expected path is shown and Explorer is not
                    // launched.
                    if (!File.Exists(FilePath + "\\" + listView_SignVote.SelectedItems[0].SubItems[0].Text + ".xls"))
                    {
                        MessageBox.Show(FilePath + "\\" + listView_SignVote.SelectedItems[0].SubItems[0].Text + ".xls", "File does not exist.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    Process.Start(ExplorerFile);
                }
                else
                {
                    MessageBox.Show(LanguageHelper.get("sign_ist_frm_select_one_row_open"));
                }

            }
            catch (Exception ex)
            {


                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDel_Click(object sender, EventArgs e)
        {
            // Deletes one record from memory, from the database and from the list. Exceptions are
            // only written to the console, so a failure midway leaves no message for the user.
            try
            {
                int index;
                // Requires exactly one selected row; with MultiSelect off this just means any
                // selection.
                if (listView_SignVote.SelectedItems.Count == 1)
                {
                    string str = listView_SignVote.SelectedItems[0].SubItems[1].Text;
                    // The confirmation names the record and defaults to No (Button2), so pressing
                    // Enter does not delete.
                    if (MessageBox.Show(string.Format(LanguageHelper.get("sign_ist_frm_delete_ask"), str), "Tip", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        return;
                    }
                    // Sub-item 2 is the SignVoteList key and the time prefix used by ThreadBack
                    // for both the dictionary and the SQL deletes.
                    string send = listView_SignVote.SelectedItems[0].SubItems[2].Text;
                    ThreadBack(send);

                    // The list item is removed only after ThreadBack returns, so an exception in
                    // the data deletes leaves the row visible.
                    index = listView_SignVote.SelectedItems[0].Index;
                    listView_SignVote.Items[index].Remove();
                    MessageBox.Show(LanguageHelper.get("sign_ist_frm_delete_success"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(LanguageHelper.get("sign_ist_frm_select_and_delete"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.ToString());
                return;
            }

        }

        /// <summary>
        /// 清空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            // An empty list only shows a notice; nothing is deleted.
            if (listView_SignVote.Items.Count > 0)
            {
                // Defaults to No, like the single delete.
                if (MessageBox.Show(LanguageHelper.get("sign_ist_frm_clear"), "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
                //清空数据库
                mfrm.RootNodeSingle.CurMeet.Comargs.SignVoteList.Clear();
                // The in-memory dictionary and the list are emptied first, then both result tables
                // are wiped with unconditional deletes.
                listView_SignVote.Items.Clear();

                // Unlike ThreadBack, no time filter is used: every result row and every detail row
                // of the meeting database is removed.
                m_RootNodeSingle.CurMeet.Sqlite.ExecuteSql("delete from TB_RESULT ");
                m_RootNodeSingle.CurMeet.Sqlite.ExecuteSql("delete from TB_RESULT_INFO");
            }
            else
            {
                MessageBox.Show(LanguageHelper.get("sign_ist_frm_nothing_clear"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Removes one record, given its SignVoteList key, from the dictionary and from both result
        /// tables. It runs synchronously on the UI thread.
        /// </summary>
        private void ThreadBack(string send)
        {
            string keynum = send;
            // Single quotes are doubled before the key is placed inside the LIKE literals below.
            string keynumSql = (keynum ?? "").Replace("'", "''");

            //删除数据库
            foreach (KeyValuePair<string, VoteInfomation> kvp in mfrm.RootNodeSingle.CurMeet.Comargs.SignVoteList)
            {
                // Compares keys exactly, while the SQL below matches by prefix.
                if (kvp.Key.ToString() == keynum)
                {
                    // The break right after Remove is required: changing a Dictionary while
                    // enumerating it makes the next MoveNext throw.
                    mfrm.RootNodeSingle.CurMeet.Comargs.SignVoteList.Remove(keynum);
                    break;
                }
            }
            DataTable DT = new DataTable();
            // The parent rowid is read before the delete, because it can no longer be looked up
            // once the TB_RESULT rows are gone.
            DT = m_RootNodeSingle.CurMeet.Sqlite.GetDataTable("select rowid from TB_RESULT where time like'" + keynumSql +"%'");
            if(DT.Rows.Count>0)
            {
                // Removes every TB_RESULT row whose time starts with the key. The detail rows
                // deleted next are those whose pid equals the first rowid found.
                m_RootNodeSingle.CurMeet.Sqlite.ExecuteSql("delete from TB_RESULT where time like'" + keynumSql + "%'");
                m_RootNodeSingle.CurMeet.Sqlite.ExecuteSql("delete from TB_RESULT_INFO where pid=" + int.Parse(DT.Rows[0][0].ToString()));
            }
        }

        /// <summary>
        /// 导出
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // "Export all" walks every list item; unchecked, only the selected item is exported,
            // in the second block.
            if (checkBox1.Checked == true)
            {
                if (this.listView_SignVote.Items.Count <= 0)
                {
                    // An empty list aborts the export before any dialog opens.
                    MessageBox.Show(LanguageHelper.get("sign_ist_frm_as_minutes_export"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                var saveFileDialog = new SaveFileDialog
                {
                    Title = "Export",
                    Filter = "*.xlsx|*.xlsx"
                };
                // The suggested file name is a localized default rather than one derived from a
                // record.
                string defaultPath = LanguageHelper.get("sign_ist_frm_as_save_location");
                saveFileDialog.FileName = defaultPath;      //按默认路径保存

                // Set when any merged row is anonymous; passed as the last exportCount argument.
                var noName = false;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    DataTable dt = new DataTable();

                    // These four columns line up with the GetSelectDT result so that Merge appends
                    // its rows here.
                    dt.Columns.Add("id");
                    dt.Columns.Add("name");
                    dt.Columns.Add("detail");
                    dt.Columns.Add("mode");

                    string mode = "";
                    string time = "";
                    string name = "";
                    // Counts raw, untranslated detail values across all records. The keys must
                    // stay in the stored literal form because the Create* helpers and
                    // CreateCountDataRow look them up by those literals.
                    Dictionary<string, int> detailTypes = new Dictionary<string, int>();
                    for (var i = 0; i < this.listView_SignVote.Items.Count; i++)
                    {
                        // time and name are overwritten on each pass, so after the loop they hold
                        // the last record's values, which form the export title.
                        time = this.listView_SignVote.Items[i].SubItems[2].Text;
                        name = this.listView_SignVote.Items[i].SubItems[1].Text;
                        DataTable innerDt = GetSelectDT(time);
                        if (innerDt != null)//获取数据库结果
                        {
                            // Each record's rows are merged into one table, and only the newly
                            // merged rows are then scanned and relabelled in place.
                            int mergeStart = dt.Rows.Count;
                            dt.Merge(innerDt);
                            if (dt.Rows.Count > 0)
                            {
                                var removeOb = new List<DataRow>();
                                foreach (DataRow row in dt.Rows.Cast<DataRow>().Skip(mergeStart).ToList())
                                {
                                    // Rows whose Name is null are gathered here and removed only
                                    // after the loop, since removing a row from dt.Rows while
                                    // iterating it would break the enumeration.
                                    if (row["Name"] == null)
                                    {
                                        //一个人都没有投无效 不记名则有名
                                        removeOb.Add(row);
                                        continue;
                                    }
                                    if (row["Name"].ToString() == "不记名")
                                    {
                                        noName = true;
                                        // Anonymous rows get "*" as their ID and a localized name
                                        // instead of the stored literal.
                                        row["ID"] = "*";
                                        row["Name"] = LanguageHelper.get("sign_detail_frm_not_mark_name");
                                    }

                                    if (row["Detail"] != null)
                                    {
                                        //统计各选项的结果
                                        if (!detailTypes.ContainsKey(row["Detail"].ToString()))
                                        {
                                            detailTypes.Add(row["Detail"].ToString(), 1);
                                        }
                                        else
                                        {
                                            detailTypes[row["Detail"].ToString()]++;
                                        }
                                        row["Detail"] = getTextBySetup(row["Detail"].ToString());
                                    }
                                    if (row["mode"] != null && !string.IsNullOrEmpty(row["mode"].ToString()))
                                    {
                                        // The raw mode is kept before it is localized, so it can
                                        // select the summary layout below; after the loop it holds
                                        // the last non-empty mode seen.
                                        mode = row["mode"].ToString();
                                        row["mode"] = getTextByMode(row["mode"].ToString());
                                    }
                                }
                                if (removeOb.Count > 0)
                                {
                                    foreach (var removeO in removeOb)
                                    {
                                        // Removed rows no longer count toward dt.Rows.Count, which
                                        // becomes the denominator for the percentages.
                                        dt.Rows.Remove(removeO);
                                    }
                                }
                            }
                        }
                    }

                    // Header labels for the detail sheet, in the order id, name, status, mode.
                    // Unlike the single export, no column is dropped here, and anonymous rows show
                    // "*" in the ID column instead.
                    string[] name_dt = { "ID", LanguageHelper.get("sign_detail_frm_name"), LanguageHelper.get("sign_detail_frm_status"), LanguageHelper.get("sign_detail_frm_mode") };//设置列名
                    string[] name_count = { "", LanguageHelper.get("sign_detail_frm_num"), LanguageHelper.get("sign_detail_frm_proportion") };//设置列名

                    var dtCount = new DataTable();
                    // CreateCountDataRow writes to these three column names, so the names must
                    // stay the same.
                    dtCount.Columns.Add("选项");
                    dtCount.Columns.Add("票数");
                    dtCount.Columns.Add("占比");

                    // The raw mode decides which summary rows appear. Any other mode leaves
                    // dtCount with no rows.
                    if (mode == "投票")
                    {
                        // Each Create* call must run before its CreateCountDataRow calls, because
                        // those calls index the dictionary directly and would throw for a missing
                        // option.
                        CreateVote(detailTypes);
                        dtCount.NewRow();
                        // Every percentage uses dt.Rows.Count, the number of detail rows remaining
                        // across all exported records, as the denominator.
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "赞成");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "弃权");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "反对");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "已表决");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "未表决");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "总数");
                    }
                    else if (mode == "选举")
                    {
                        CreateElectorn(detailTypes);
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第一候选人");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第二候选人");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第三候选人");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第四候选人");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第五候选人");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "已表决");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "未表决");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "总数");
                    }
                    else if (mode == "评级")
                    {
                        CreateRate(detailTypes);
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第一级");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第二级");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第三级");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第四级");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第五级");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "已表决");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "未表决");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "总数");
                    }
                    else if (mode == "签到")
                    {
                        // Sign-in exports get only the two status rows, without voted, not-voted
                        // or total rows.
                        CreateSign(detailTypes);
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "已签到");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "未签到");
                    }

                    // The title is built from the last record's name and time, for example
                    // "Meeting(key)". noName goes as the last argument.
                    NPOIExcelFile.exportCount(dt, name_dt, dtCount, name_count, saveFileDialog.FileName, name + "(" + time + ")",
                        LanguageHelper.get("sign_detail_frm_text"), LanguageHelper.get("sign_count_frm_text"), noName);

                    MessageBox.Show(LanguageHelper.get("sign_ist_frm_export_success"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // A plain second if rather than else: once the first block has finished, the box is
            // still checked, so this block does not also run.
            if (checkBox1.Checked == false)
            {
                if (this.listView_SignVote.SelectedItems.Count <= 0)
                {
                    // Nothing selected stops the export before the save dialog opens.
                    MessageBox.Show(LanguageHelper.get("sign_ist_frm_as_least_export"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                
                var saveFileDialog = new SaveFileDialog
                {
                    Title = "Export",
                    Filter = "*.xlsx|*.xlsx"
                };
                // The default file name is the date key and the mode text joined by "_", with
                // spaces replaced by underscores; key "a b" with mode "c" gives "a_b_c".
                string defaultPath = (this.listView_SignVote.SelectedItems[0].SubItems[2].Text + "_" + this.listView_SignVote.SelectedItems[0].SubItems[3].Text);
                defaultPath = defaultPath.Replace(" ", "_");
                saveFileDialog.FileName = defaultPath;      //按默认路径保存

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    DataTable dt = new DataTable();

                    dt.Columns.Add("id");
                    dt.Columns.Add("name");
                    dt.Columns.Add("detail");
                    dt.Columns.Add("mode");

                    string mode = "";
                    string time = "";
                    string name = "";
                    Dictionary<string, int> detailTypes = new Dictionary<string, int>();
                    // Cleared when any row is anonymous; the ID column is then dropped and rows
                    // are sorted by name instead of by numeric ID.
                    var hasId = true;
                    // With MultiSelect off, this loop runs at most once, which is why it scans all
                    // of dt.Rows rather than only newly merged ones.
                    for (var i = 0; i < this.listView_SignVote.SelectedItems.Count; i++)
                    {
                        time = this.listView_SignVote.SelectedItems[i].SubItems[2].Text;
                        name = this.listView_SignVote.SelectedItems[i].SubItems[1].Text;
                        DataTable innerDt = GetSelectDT(time);
                        if (innerDt != null)//获取数据库结果
                        {
                            dt.Merge(innerDt);
                            if (dt.Rows.Count > 0)
                            {
                                var removeOb = new List<DataRow>();
                                foreach (DataRow row in dt.Rows)
                                {
                                    if (row["Name"] == null)
                                    {
                                        //一个人都没有投无效 不记名则有名
                                        removeOb.Add(row);
                                        continue;
                                    }
                                    // Anonymous rows keep their stored ID for now; the ID column
                                    // is removed as a whole after the loop.
                                    if (row["Name"].ToString() == "不记名")
                                    {
                                        hasId = false;
                                        row["Name"] = LanguageHelper.get("sign_detail_frm_not_mark_name");
                                    }

                                    if (row["Detail"] != null)
                                    {
                                        //统计各选项的结果
                                        if (!detailTypes.ContainsKey(row["Detail"].ToString()))
                                        {
                                            // Same counting rule as in the export-all block: raw
                                            // literals are counted first, then localized.
                                            detailTypes.Add(row["Detail"].ToString(), 1);
                                        }
                                        else
                                        {
                                            detailTypes[row["Detail"].ToString()]++;
                                        }
                                        row["Detail"] = getTextBySetup(row["Detail"].ToString());
                                    }
                                    if (row["mode"] != null && !string.IsNullOrEmpty(row["mode"].ToString()))
                                    {
                                        // Keeps the raw mode for choosing the summary layout after
                                        // the loop.
                                        mode = row["mode"].ToString();
                                        row["mode"] = getTextByMode(row["mode"].ToString());
                                    }
                                }
                                if (removeOb.Count > 0)
                                {
                                    foreach (var removeO in removeOb)
                                    {
                                        dt.Rows.Remove(removeO);
                                    }
                                }
                            }
                        }
                    }

                    // Default headers for the detail sheet: id, name, status, mode.
                    string[] name_dt = { "ID", LanguageHelper.get("sign_detail_frm_name"), LanguageHelper.get("sign_detail_frm_status"), LanguageHelper.get("sign_detail_frm_mode") };//设置列名
                    // Header array and data columns are trimmed together, so the header labels
                    // stay aligned with dt's columns.
                    if (!hasId)
                    {
                        List<string> temp_name = name_dt.ToList();
                        temp_name.RemoveAt(0);
                        name_dt = temp_name.ToArray();
                        dt.Columns.RemoveAt(0);
                    }
                    // Headers for the count sheet. Next, rows are sorted by int.Parse of ID, or by
                    // Name when anonymous. The row-count guard is needed because CopyToDataTable
                    // throws on an empty sequence. With IDs, a non-numeric ID makes the parse
                    // throw.
                    string[] name_count = { "", LanguageHelper.get("sign_detail_frm_num"), LanguageHelper.get("sign_detail_frm_proportion") };//设置列名
                    //排序
                    if (dt.Rows.Count > 0)
                        dt = dt.Rows.Cast<DataRow>().OrderBy(r => hasId?int.Parse(r["ID"].ToString()):r["Name"]).CopyToDataTable();

                    // Same layout as in export-all; the only change is that dt now holds just the
                    // selected record's rows.
                    var dtCount = new DataTable();
                    dtCount.Columns.Add("选项");
                    dtCount.Columns.Add("票数");
                    dtCount.Columns.Add("占比");

                    // The mode comparisons use the raw literal captured in the loop, not the
                    // localized text.
                    if (mode == "投票")
                    {
                        CreateVote(detailTypes);
                        dtCount.NewRow();
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "赞成");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "弃权");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "反对");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "已表决");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "未表决");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "总数");
                    }
                    else if (mode == "选举")
                    {
                        CreateElectorn(detailTypes);
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第一候选人");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第二候选人");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第三候选人");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第四候选人");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第五候选人");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "已表决");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "未表决");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "总数");
                    }
                    else if (mode == "评级")
                    {
                        CreateRate(detailTypes);
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第一级");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第二级");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第三级");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第四级");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "第五级");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "已表决");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "未表决");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "总数");
                    }
                    else if (mode == "签到")
                    {
                        CreateSign(detailTypes);
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "已签到");
                        CreateCountDataRow(dtCount, detailTypes, dt.Rows.Count, "未签到");
                    }

                    // The anonymity flag passed on is the inverse of hasId, the counterpart of
                    // noName in the export-all block.
                    NPOIExcelFile.exportCount(dt, name_dt, dtCount, name_count, saveFileDialog.FileName, name + "(" + time + ")",
                        LanguageHelper.get("sign_detail_frm_text"), LanguageHelper.get("sign_count_frm_text"), !hasId);

                    MessageBox.Show(LanguageHelper.get("sign_ist_frm_export_success"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Appends one summary row: the localized label, the count plus a rank weight, and that sum
        /// as a percentage of count. The key must already exist in dic. Example: dic[赞成] = 3,
        /// weight 0, count 4 gives 票数 3 and 占比 "75.0%".
        /// </summary>
        private void CreateCountDataRow(DataTable dt, Dictionary<string, int> dic, int count, string key)
        {
            int weight = 0;
            // Candidates, vote options and levels share the weights by rank: the first candidate,
            // 赞成 and the first level all use One_weight. Keys that match no rank, such as 已表决, 未表决
            // and 总数, keep a weight of 0.
            if (key == "第一候选人" || key == "赞成" || key == "第一级")
            {
                weight = Common.One_weight;
            }
            if (key == "第二候选人" || key == "弃权" || key == "第二级")
            {
                weight = Common.Two_weight;
            }
            if (key == "第三候选人" || key == "反对" || key == "第三级")
            {
                weight = Common.Three_weight;
            }
            if (key == "第四候选人" || key == "第四级")
            {
                weight = Common.Four_weight;
            }
            if (key == "第五候选人" || key == "第五级")
            {
                weight = Common.Five_weight;
            }
            DataRow row = dt.NewRow();
            row["选项"] = getTextBySetup(key);
            // The weight is added to both the shown count and the percentage numerator, but not to
            // the denominator.
            row["票数"] = dic[key] + weight;
            // Percent with one decimal place ("f1"); with weight 2, dic 3 and count 4, the result
            // is (3 + 2) / 4 × 100 = "125.0%".
            row["占比"] = (((double)dic[key]+ (double)weight) / count * 100).ToString("f1") + "%";
            dt.Rows.Add(row);
        }
        /// <summary>
        /// Fills in the vote options that received no rows, then derives the totals. 已表决 is the sum
        /// of the three options and 总数 is 已表决 + 未表决, each only when not already present. Example:
        /// {赞成:3, 反对:1} becomes 弃权 0, 已表决 4, 未表决 0, 总数 4.
        /// </summary>
        private void CreateVote(Dictionary<string, int> dic)
        {
            if (!dic.ContainsKey("赞成"))
            {
                dic["赞成"] = 0;
            }
            if (!dic.ContainsKey("反对"))
            {
                dic["反对"] = 0;
            }
            if (!dic.ContainsKey("弃权"))
            {
                dic["弃权"] = 0;
            }
            if (!dic.ContainsKey("已表决"))
            {
                // The options are zero-filled first so this sum never hits a missing key.
                dic["已表决"] = dic["赞成"] + dic["反对"] + dic["弃权"];
            }
            if (!dic.ContainsKey("未表决"))
            {
                dic["未表决"] = 0;
            }
            if (!dic.ContainsKey("总数"))
            {
                dic["总数"] = dic["已表决"] + dic["未表决"];
            }
        }
        /// <summary>
        /// Same pattern for elections: the five candidates default to 0, 已表决 is their sum and 总数 is
        /// 已表决 + 未表决, each derived only when absent. Example: {第一候选人:2, 第三候选人:1} gives 已表决 3 and 总数
        /// 3.
        /// </summary>
        private void CreateElectorn(Dictionary<string, int> dic)
        {
            if (!dic.ContainsKey("第一候选人"))
            {
                dic["第一候选人"] = 0;
            }
            if (!dic.ContainsKey("第二候选人"))
            {
                dic["第二候选人"] = 0;
            }
            if (!dic.ContainsKey("第三候选人"))
            {
                dic["第三候选人"] = 0;
            }
            if (!dic.ContainsKey("第四候选人"))
            {
                dic["第四候选人"] = 0;
            }
            if (!dic.ContainsKey("第五候选人"))
            {
                dic["第五候选人"] = 0;
            }
            if (!dic.ContainsKey("已表决"))
            {
                dic["已表决"] = dic["第一候选人"] + dic["第二候选人"]+ dic["第三候选人"] + dic["第四候选人"] + dic["第五候选人"];
            }
            if (!dic.ContainsKey("未表决"))
            {
                dic["未表决"] = 0;
            }
            if (!dic.ContainsKey("总数"))
            {
                dic["总数"] = dic["已表决"] + dic["未表决"];
            }
        }
        /// <summary>
        /// Same pattern for ratings across five levels. {第二级:4} gives 已表决 4, 未表决 0 and 总数 4, with
        /// the other levels at 0.
        /// </summary>
        private void CreateRate(Dictionary<string, int> dic)
        {
            if (!dic.ContainsKey("第一级"))
            {
                dic["第一级"] = 0;
            }
            if (!dic.ContainsKey("第二级"))
            {
                dic["第二级"] = 0;
            }
            if (!dic.ContainsKey("第三级"))
            {
                dic["第三级"] = 0;
            }
            if (!dic.ContainsKey("第四级"))
            {
                dic["第四级"] = 0;
            }
            if (!dic.ContainsKey("第五级"))
            {
                dic["第五级"] = 0;
            }
            if (!dic.ContainsKey("已表决"))
            {
                dic["已表决"] = dic["第一级"] + dic["第二级"] + dic["第三级"] + dic["第四级"] + dic["第五级"];
            }
            if (!dic.ContainsKey("未表决"))
            {
                dic["未表决"] = 0;
            }
            if (!dic.ContainsKey("总数"))
            {
                dic["总数"] = dic["已表决"] + dic["未表决"];
            }
        }
        /// <summary>
        /// Sign-in exports need only the two status keys; they are zero-filled so both summary rows
        /// can be built. No totals are derived.
        /// </summary>
        private void CreateSign(Dictionary<string, int> dic)
        {
            if (!dic.ContainsKey("未签到"))
            {
                dic["未签到"] = 0;
            }
            if (!dic.ContainsKey("已签到"))
            {
                dic["已签到"] = 0;
            }
            
        }
        /// <summary>
        /// Clears every row's manual background. The view and open-path handlers set a highlight
        /// colour on the focused item, and this handler removes it once the selection changes.
        /// </summary>
        private void listView_SignVote_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView_SignVote.Items)
            {
                item.BackColor = SystemColors.Window;
            }
        }

    }
}
