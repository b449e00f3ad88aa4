/*
 * Shows per-person results and a per-option tally for one sign-in or voting session, held in a
 * DataTable passed to the constructor. On load, the rows are sorted by numeric ID, listed in the
 * first tab, and counted by their raw "Detail" text into a dictionary. The "mode" column of the
 * last processed row picks one of four Create* methods. That method fills in zero or derived
 * entries for the keys the mode reports, and CreateCountDataRow turns each key into a count and
 * percentage row in the second tab. Visible option labels pass through getTextBySetup, which maps
 * fixed keys to LanguageHelper strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using Code;


namespace DrawTools
{
    public partial class SignDetailFrm : Form
    {
        /// <summary>
        /// Source rows; expected columns are "ID", "Name", "Detail" and "mode". After a non-empty
        /// load this holds a sorted copy, not the caller's table.
        /// </summary>
        DataTable dt;
        string filename;
        bool IsSign;
        RootNodeSingle m_RootNodeSingle = RootNodeSingle.GetInstance();

        /// <summary>
        /// Only stores the inputs. All list filling happens in SignDetailFrm_Load, so a null table
        /// is only detected once the form loads.
        /// </summary>
        public SignDetailFrm(string name, bool issign, DataTable m_dt)
        {
            InitializeComponent();
            LanguageHelper.SetLang(LanguageHelper.LANG, this, this.GetType(), false);
            this.filename = name;
            this.IsSign = issign;
            this.dt = m_dt;
            // Logs the row count, or 0 when no table was given.
            Trace.WriteLine("从元里边的内容 "+(this.dt == null ? 0 : this.dt.Rows.Count).ToString());
        }

        /// <summary>
        /// Translates a fixed set of Chinese keys to LanguageHelper strings. Any other text,
        /// including an empty Detail value, is returned unchanged. The switch must cover every key
        /// passed to CreateCountDataRow, or the Count tab shows the raw key.
        /// </summary>
        public string getTextBySetup(string text)
        {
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

        private void SignDetailFrm_Load(object sender, EventArgs e)
        {
            // Tab titles are set here rather than in the designer so they follow the current
            // language.
            this.tabControl1.TabPages[0].Text = LanguageHelper.get("sign_detail_frm_text");
            this.tabControl1.TabPages[1].Text = LanguageHelper.get("sign_count_frm_text");

            try
            {
                if (this.IsSign)
                {
                    this.HeaderVote.Text = LanguageHelper.get("sign_detail_frm_vote");
                }
                else
                {
                    this.HeaderVote.Text = LanguageHelper.get("sign_detail_frm_vote");
                }

                // With no table there is nothing to show, so the form closes itself during load.
                if (this.dt == null)
                {
                    this.Close();
                    return;
                }

                int count = this.dt.Rows.Count;

                // CopyToDataTable throws on an empty sequence, hence the guard. int.Parse throws
                // on a non-numeric ID; the catch below reports it in a message box.
                if (count > 0)
                {
                    this.dt = (from r in this.dt.Rows.Cast<DataRow>() orderby int.Parse(r["ID"].ToString()) select r).CopyToDataTable();
                }

                // Overwritten by every row that passes the Name check, so the last such row
                // decides which tally is built. If no rows exist it stays empty and the Count tab
                // remains blank.
                string mode = "";

                Dictionary<string, int> resultdic = new Dictionary<string, int>();

                for (int i = 0; i < count; i++)
                {
                    if (dt.Rows[i]["Name"] != null)
                    {
                        mode = dt.Rows[i]["mode"].ToString();
                        ListViewItem item = new ListViewItem(dt.Rows[i]["ID"].ToString());
                        // Anonymous rows hide the ID: the first cell becomes "*" and the ID column
                        // is collapsed to zero width for the whole list. The name is replaced with
                        // a localized label in the sorted copy.
                        if (dt.Rows[i]["Name"].ToString() == "不记名")
                        {
                            item.SubItems[0].Text = "*";
                            listViewSignDetail.Columns[0].Width = 0;
                            dt.Rows[i]["Name"] = LanguageHelper.get("sign_detail_frm_not_mark_name");
                        }
                        item.SubItems.Add(dt.Rows[i]["Name"].ToString());

                        // Counting uses the raw Detail text, before translation, so the keys match
                        // the literals used by the Create* methods. Rows filtered out below are
                        // still counted.
                        if (dt.Rows[i]["Detail"] != null)
                        {
                            if (!resultdic.ContainsKey(dt.Rows[i]["Detail"].ToString()))
                            {
                                resultdic.Add(dt.Rows[i]["Detail"].ToString(), 1);
                            }
                            else
                            {
                                resultdic[dt.Rows[i]["Detail"].ToString()]++;
                            }
                        }

                        //判定超级管理员权限或者自定义模式
                        item.SubItems.Add(this.getTextBySetup(dt.Rows[i]["Detail"].ToString()));
                        // Without SuperAdmin rights and with customization on, only sign-in rows
                        // appear in the detail list. The designer opens the Count tab first in the
                        // same case, so the tally stays visible while individual votes are hidden.
                        if (Common.UserRights=="SuperAdmin" || mode=="签到" || Common.WhetherToCustomize==false)
                        {
                            this.listViewSignDetail.Items.Add(item);
                        }
                    }
                }

                // These column names are the keys CreateCountDataRow writes and the loop below
                // reads.
                DataTable dtv = new DataTable();
                dtv.Columns.Add("选项");
                dtv.Columns.Add("票数");
                dtv.Columns.Add("占比");

                // Each Create* call must come before its CreateCountDataRow calls, because
                // CreateCountDataRow indexes the dictionary directly and would throw on a missing
                // key. A mode outside these four leaves the tally empty.
                if (mode == "投票")
                {
                    CreateVote(resultdic);

                    DataRow drrr =dtv.NewRow();
                    CreateCountDataRow(dtv, resultdic, count, "赞成");
                    CreateCountDataRow(dtv, resultdic, count, "弃权");
                    CreateCountDataRow(dtv, resultdic, count, "反对");
                    CreateCountDataRow(dtv, resultdic, count, "已表决");
                    CreateCountDataRow(dtv, resultdic, count, "未表决");
                    CreateCountDataRow(dtv, resultdic, count, "总数");
                }
                else if (mode == "选举")
                {
                    CreateElectorn(resultdic);
                    CreateCountDataRow(dtv, resultdic, count, "第一候选人");
                    CreateCountDataRow(dtv, resultdic, count, "第二候选人");
                    CreateCountDataRow(dtv, resultdic, count, "第三候选人");
                    CreateCountDataRow(dtv, resultdic, count, "第四候选人");
                    CreateCountDataRow(dtv, resultdic, count, "第五候选人");
                    CreateCountDataRow(dtv, resultdic, count, "已表决");
                    CreateCountDataRow(dtv, resultdic, count, "未表决");
                    CreateCountDataRow(dtv, resultdic, count, "总数");
                }
                else if (mode == "评级")
                {
                    CreateRate(resultdic);
                    CreateCountDataRow(dtv, resultdic, count, "第一级");
                    CreateCountDataRow(dtv, resultdic, count, "第二级");
                    CreateCountDataRow(dtv, resultdic, count, "第三级");
                    CreateCountDataRow(dtv, resultdic, count, "第四级");
                    CreateCountDataRow(dtv, resultdic, count, "第五级");
                    CreateCountDataRow(dtv, resultdic, count, "已表决");
                    CreateCountDataRow(dtv, resultdic, count, "未表决");
                    CreateCountDataRow(dtv, resultdic, count, "总数");
                }
                else if (mode == "签到")
                {
                    CreateSign(resultdic);
                    CreateCountDataRow(dtv, resultdic, count, "已签到");
                    CreateCountDataRow(dtv, resultdic, count, "未签到");
                }

                foreach (DataRow dr in dtv.Rows)
                {
                    ListViewItem item = new ListViewItem(dr["选项"].ToString());
                    item.SubItems.Add(dr["票数"].ToString());
                    item.SubItems.Add(dr["占比"].ToString());
                    this.lv_Count.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Count = dictionary count + weight, and share = that sum / count × 100 to one decimal.
        /// Example: "赞成" = 3, One_weight = 2, count = 10 gives 5 and "50.0%". Keys without a weight
        /// branch, such as totals and sign-in keys, use n = 0. count is never 0 here, because an
        /// empty table leaves mode empty.
        /// </summary>
        private void CreateCountDataRow(DataTable dt,Dictionary<string,int> dic,int count,string key)
        {
            int n = 0;
            // The same Common weight applies to the first option of each mode, and the ones below
            // follow the same pattern by position.
            if (key == "第一候选人" || key == "赞成" || key == "第一级")
            {
                n = Common.One_weight;
            }

            if (key == "第二候选人" || key == "弃权" || key == "第二级")
            {
                n = Common.Two_weight;
            }

            if (key == "第三候选人" || key == "反对" || key == "第三级")
            {
                n = Common.Three_weight;
            }

            if (key == "第四候选人" || key== "第四级")
            {
                n = Common.Four_weight;
            }

            if (key == "第五候选人" || key == "第五级")
            {
                n = Common.Five_weight;
            }

            DataRow dr = dt.NewRow();
            dr["选项"] = this.getTextBySetup(key);
            dr["票数"] = dic[key] + n;
            dr["占比"] = ((((double)dic[key] + (double)n) / (double)count) * 100).ToString("f1") + "%";
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Missing option keys become 0. The voted total is derived only if absent. Example: "赞成" 4
        /// and "反对" 1 with no other entries gives "弃权" 0, "已表决" 5, "未表决" 0 and "总数" 5. Weights are
        /// not included in these totals.
        /// </summary>
        private void CreateVote(Dictionary<string,int> dic)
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

            // A "已表决" value counted from Detail takes precedence over the sum.
            if (!dic.ContainsKey("已表决"))
            {
                dic["已表决"] = dic["赞成"] + dic["反对"] + dic["弃权"]; ;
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
        /// Same pattern as CreateVote for five candidates: absent counts become 0, the voted total
        /// is their sum, and the overall total is voted plus not voted.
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
                dic["已表决"] = dic["第一候选人"] + dic["第二候选人"] + dic["第三候选人"] + dic["第四候选人"] + dic["第五候选人"];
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
        /// Same pattern for five levels. Any count already present from the Detail column is kept
        /// as counted.
        /// </summary>
        private void CreateRate(Dictionary<string,int> dic)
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
        /// Sign-in only needs both keys present. No total is derived, so no total row is shown for
        /// this mode.
        /// </summary>
        private void CreateSign(Dictionary<string,int> dic)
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
    }
}
