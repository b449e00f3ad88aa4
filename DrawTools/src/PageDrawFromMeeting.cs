/*
 * Runtime half of the scene page. Handlers called with host packets and meeting events find the
 * affected seats and other shapes on this page, change their state and repaint. Shapes are found
 * by type through Items, and seats by unit number through Seats, so every matching shape is
 * affected. The vote or sign-in mode lives in drawArea.CurVoteMode: OnChangetype sets it and
 * clears the seats, and OnUpdeStatis fills the charts and texts. Ending a session builds per-seat
 * result tables, which RecordSession writes to the database and the vote list, on the meeting's
 * first scene page only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Code;
using Code.DataInfo;
using Code.Sqlite;
using NetCommunicate;

namespace DrawTools
{
    /// <summary>
    /// 场景页面在会议运行中的部分：主机发来的话筒、在线、故障、签到、表决数据和会议按钮的事件
    /// 到达这里的钩子，交给页面上的座位、图表、动态文本、申请列表、音量表、蜂鸣器和投影按钮；
    /// 每次表决、签到结束时把结果记入会议数据库（TB_RESULT、TB_RESULT_INFO、VOTE_NOTES）和表决清单。
    /// </summary>
    public partial class PageDrawFrom
    {
        /// <summary>
        /// 动态文本的小类，依次对应统计的 one..five
        /// </summary>
        private static readonly Dictionary<string, string[]> dynamicSubTypes = new Dictionary<string, string[]>
        {
            { "签到", new[] { "已签到数", "未签到数" } },
            { "投票", new[] { "赞成票数", "弃权票数", "反对票数" } },
            { "选举", new[] { "第一人选数", "第二人选数", "第三人选数", "第四人选数", "第五人选数" } },
            { "评级", new[] { "第一级", "第二级", "第三级", "第四级", "第五级" } },
        };

        /// <summary>
        /// 表决键 1..5 在结果记录中的名称（SignDetailFrm 按这些名称统计）
        /// </summary>
        private static readonly Dictionary<string, string[]> ticketNames = new Dictionary<string, string[]>
        {
            { "投票", new[] { "赞成", "弃权", "反对" } },
            { "选举", new[] { "第一候选人", "第二候选人", "第三候选人", "第四候选人", "第五候选人" } },
            { "评级", new[] { "第一级", "第二级", "第三级", "第四级", "第五级" } },
        };

        /// <summary>
        /// Collects shapes of type T, including subclasses, in list order. The result is a new
        /// list, so later changes to the graphics list do not affect it.
        /// </summary>
        private List<T> Items<T>() where T : DrawObject
        {
            List<T> items = new List<T>();
            GraphicsList list = drawArea.drawAreaDoc.GraphicsList;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] is T)
                    items.Add((T)list[i]);
            }
            return items;
        }

        private List<DrawRectangle> Seats(string micId)
        {
            int id;
            // A micId that is not an integer gives an empty list, so the handlers then do nothing.
            // Several seats may share a number; for example, "12" returns every seat with MicID
            // 12.
            return int.TryParse(micId, out id) ? Items<DrawRectangle>().Where(seat => seat.MicID == id).ToList() : new List<DrawRectangle>();
        }

        /// <summary>
        /// 改变单元 micId 的座位的状态并重画
        /// </summary>
        private void ChangeSeats(string micId, Action<DrawRectangle> change)
        {
            List<DrawRectangle> seats = Seats(micId);
            seats.ForEach(change);
            Redraw(seats);
        }

        /// <summary>
        /// 座位按新状态重选图片后重画
        /// </summary>
        private void Redraw(IEnumerable<DrawRectangle> seats)
        {
            foreach (DrawRectangle seat in seats)
            {
                seat.enforce = true;
            }
            drawArea.Refresh();
        }

        #region 话筒、申请发言、在线、故障
        /// <summary>
        /// 0010 话筒开(01)/关(00)、0011 申请发言等待(01)/撤销(00)；话筒开关时发言人计时随之开始、停止
        /// </summary>
        public override void OnMicAction(string hex)
        {
            // The packet is a hex string: characters 4–7 hold the command, 8–11 the unit number
            // and 12–13 the state. Example: a unit field of "000C" gives micId 12, and a state of
            // "01" means on.
            bool on = hex.Substring(12, 2) == "01";
            int micId = Convert.ToInt32(hex.Substring(8, 4), 16);
            List<DrawRectangle> seats = Seats(micId.ToString());
            foreach (DrawRectangle seat in seats)
            {
                // Any command other than CmdTurnID is handled as the speak-request wait flag.
                if (hex.Substring(4, 4) == ProtocolAssembly.CmdTurnID)
                {
                    // Only a real change starts or stops the speaker timer, so a repeated "on"
                    // packet does not restart it.
                    if (seat.OpenMic != on)
                    {
                        seat.OpenMic = on;
                        SetMicNameToDynamicText(on, micId, seat.personName, seat.sex, seat.Ischairman);
                    }
                }
                else if (seat.IsWatiOpenMic != on)
                {
                    seat.IsWatiOpenMic = on;
                }
            }
            // Runs even when no seat on this page matched the unit.
            UpdateApplyList();
            Redraw(seats);
        }

        /// <summary>
        /// 发言人栏的计时（各发言人栏共用一份计时）
        /// </summary>
        public override void SetMicNameToDynamicText(bool open, int micId, string name, string sex, bool isMaster)
        {
            // Only the first speaker text on the page gets the timer calls, and a page without one
            // ignores them.
            DrawTextDynamic speakers = Items<DrawTextDynamic>().FirstOrDefault(text => text.mainType == "发言人");
            if (speakers == null)
                return;
            if (open)
                speakers.startTimer(micId, name, sex, isMaster);
            else
                speakers.stopTimer(micId);
        }

        /// <summary>
        /// 申请列表显示申请人的姓名
        /// </summary>
        public override void UpdateApplyList()
        {
            // Fills in a missing applicant name from the first seat with the applicant's unit
            // number, and names already set are kept. Entries with no seat on this page are left
            // unchanged.
            foreach (ApplyInfo apply in BackSendInfo.getInstance().ApplyInfoMap.Values)
            {
                DrawRectangle seat = Seats(apply.ApplyId.ToString()).FirstOrDefault();
                if (seat != null && string.IsNullOrEmpty(apply.ApplyName))
                    apply.ApplyName = seat.personName;
            }
            drawArea.Refresh();
        }

        public override void OnMiconline(bool flag, string hex)
        {
            // Uses the same hex layout as OnMicAction, with the unit number in characters 8–11.
            ChangeSeats(Convert.ToInt32(hex.Substring(8, 4), 16).ToString(), seat => seat.isonline = flag);
        }

        /// <summary>
        /// 故障表里的单元显示故障，离开故障表的单元恢复；有故障时声光报警按钮报警
        /// </summary>
        public override void MikeBreakdown(bool flag, Dictionary<int, BackSendObj> breakDownMicDict)
        {
            List<DrawRectangle> seats = Items<DrawRectangle>();
            foreach (DrawRectangle seat in seats)
            {
                // Seats missing from the table are reset only if they were marked faulty, so the
                // table acts as the full current set of faults.
                if (breakDownMicDict.ContainsKey(seat.MicID))
                    seat.isbreakdown = true;
                else if (seat.isbreakdown == true)
                    seat.isbreakdown = false;
            }
            foreach (DrawBeepBtn beep in Items<DrawBeepBtn>())
            {
                // The flag, not the table, decides the alarm, and every beep button on the page
                // gets the same value.
                beep.HasBreakdown = flag;
            }
            Redraw(seats);
        }

        public override void OnAudioVolume(string ip, string[] volumes)
        {
            foreach (DrawVolume volume in Items<DrawVolume>())
            {
                // Every volume meter receives the same values. At most the first 16 entries are
                // used, and fewer are accepted.
                for (int i = 0; i < volumes.Length && i < 16; i++)
                {
                    volume.AddDB(i, volumes[i]);
                }
            }
            drawArea.Refresh();
        }
        #endregion

        #region 签到、IC 卡签到
        public override void OnMicSignAction(int micId)
        {
            // Sign-in also sets the IC-card sign flag, so both views show the seat as signed.
            ChangeSeats(micId.ToString(), seat =>
            {
                seat.IsSign = true;
                seat.isicsign = true;
            });
        }

        public override void OnMicUnSignAction(int micId)
        {
            ChangeSeats(micId.ToString(), seat =>
            {
                seat.IsSign = false;
                seat.isicsign = false;
            });
        }

        /// <summary>
        /// flag 为 true 时页面显示 IC 卡签到状态（micID 的签到为 isSign），false 时退出回到会议状态
        /// </summary>
        public override void ICSign(bool flag, bool isSign, int micID)
        {
            if (flag)
            {
                // The mode can be entered repeatedly, once per card, and each call updates only
                // that unit's seats.
                drawArea.CurVoteMode = "ICSign";
                foreach (DrawRectangle seat in Seats(micID.ToString()))
                {
                    seat.isicsign = isSign;
                }
            }
            else if (drawArea.CurVoteMode == "ICSign")
            {
                // Only resets the mode if IC mode is still active, so a vote or sign-in started in
                // between is not undone.
                drawArea.CurVoteMode = "会议";
            }
            Redraw(Items<DrawRectangle>());
        }
        #endregion

        #region 表决、签到
        /// <summary>
        /// 开始投票、选举、评级或签到：页面换到该状态，座位清空上次的选择或签到，该类型的图表和计数归零
        /// </summary>
        public override void OnChangetype(string model)
        {
            drawArea.CurVoteMode = model;
            foreach (DrawRectangle seat in Items<DrawRectangle>())
            {
                // In sign-in mode only the sign flags are cleared. Other modes reset the ticket to
                // "no", which OnEndVote reports as not voted.
                if (model == "签到")
                    seat.IsSign = false;
                else
                    seat.ticket = "no";
            }
            // Zeroes the charts and dynamic texts of the new mode.
            OnUpdeStatis(0, 0, 0, 0, 0);
            Redraw(Items<DrawRectangle>());
        }

        /// <summary>
        /// 单元按下表决键 n
        /// </summary>
        public override void OnMickFunction(string msg, int n)
        {
            // msg is the unit number as text. The key is stored as a string; for example, key 2
            // becomes ticket "2".
            ChangeSeats(msg, seat => seat.ticket = n.ToString());
        }

        /// <summary>
        /// 主机的统计（表决键 1..5 的票数，或 已签到、未签到）写进当前类型的图表和动态文本
        /// </summary>
        public override void OnUpdeStatis(int one, int two, int three, int four, int five)
        {
            foreach (DrawHistogram chart in Items<DrawHistogram>())
            {
                // Charts of other modes keep their values.
                if (chart.controlType != drawArea.CurVoteMode)
                    continue;
                chart.one = one;
                chart.two = two;
                chart.three = three;
                chart.four = four;
                chart.five = five;
            }
            OnUpdeDynamicText(one, two, three, four, five, GetUnitTotal());
            drawArea.Refresh();
        }

        public override void OnUpdeDynamicText(int one, int two, int three, int four, int five, int people)
        {
            string[] subTypes;
            // Modes without sub types, such as "会议" or "ICSign", leave the texts unchanged.
            if (!dynamicSubTypes.TryGetValue(drawArea.CurVoteMode, out subTypes))
                return;
            int[] values = { one, two, three, four, five };
            foreach (DrawTextDynamic text in Items<DrawTextDynamic>())
            {
                // The position of the text's sub type picks the count. For example, in 投票 mode,
                // 弃权票数 is index 1 and shows the value passed as two.
                int i = Array.IndexOf(subTypes, text.subType);
                if (text.mainType == drawArea.CurVoteMode && i >= 0)
                    text.text = values[i].ToString();
            }
        }

        /// <summary>
        /// 结束投票、选举、评级：会议的第一个场景页面把各页面的结果记为一次表决
        /// </summary>
        public override void OnVoteStatis(string msg, bool 显示投票结果 = false)
        {
            // Sign-in ends through OnEndSign, so only the three vote modes are recorded here.
            if (ticketNames.ContainsKey(drawArea.CurVoteMode))
                RecordSession(drawArea.CurVoteMode, page => page.OnEndVote(msg));
        }

        /// <summary>
        /// 本页面各座位的表决结果：ID、Name、Detail（不记名表决时姓名为"不记名"）
        /// </summary>
        public override DataTable OnEndVote(string msg)
        {
            string[] names;
            // names stays null for modes without ticket names, and then every seat reports 未表决.
            ticketNames.TryGetValue(drawArea.CurVoteMode, out names);
            return ResultTable(seat =>
            {
                int key;
                // Example in 投票 mode: ticket "3" gives names[2], 反对, while "no", "0" or "6" give
                // 未表决.
                return names != null && int.TryParse(seat.ticket, out key) && key >= 1 && key <= names.Length ? names[key - 1] : "未表决";
            }, Model_mynode.IsSignVote);
        }

        /// <summary>
        /// 结束签到：本页面各座位的签到结果；会议的第一个场景页面把各页面的结果记为一次签到
        /// </summary>
        public override DataTable OnEndSign()
        {
            // Recording happens before this page's own table is returned. On any page that is not
            // the first, RecordSession returns at once.
            RecordSession("签到", page => page.SignTable());
            return SignTable();
        }

        private DataTable SignTable()
        {
            // Sign-in results always carry names.
            return ResultTable(seat => seat.IsSign ? "已签到" : "未签到", true);
        }

        private DataTable ResultTable(Func<DrawRectangle, string> detail, bool named)
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Name");
            table.Columns.Add("Detail");
            foreach (DrawRectangle seat in Items<DrawRectangle>())
            {
                // Anonymous votes replace the name but keep the unit number, so results stay per
                // unit.
                table.Rows.Add(seat.MicID, named ? seat.personName : "不记名", detail(seat));
            }
            return table;
        }

        /// <summary>
        /// 记一次表决或签到：TB_RESULT 一行（时间、类型），TB_RESULT_INFO 每个单元一行，VOTE_NOTES 一行
        /// （"时间,议题"、类型），并加入表决清单。只由会议的第一个场景页面做，同一单元在几个页面上只记一次。
        /// </summary>
        private void RecordSession(string mode, Func<PageDrawFrom, DataTable> pageResults)
        {
            // Only the first scene page in ListNodes writes, so a session is stored once however
            // many pages call this.
            List<PageDrawFrom> pages = Model_mynode.ListNodes.OfType<PageDrawFrom>().ToList();
            if (pages.FirstOrDefault() != this)
                return;
            // The same time string is the database timestamp and the key in SignVoteList.
            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Sign-in sessions have no topic, so their note reads as the time followed by a comma
            // and nothing after it.
            string discussion = mode == "签到" ? "" : BackSendInfo.getInstance().LastDiscussionName;
            DigSqlite db = Model_mynode.Sqlite;

            GSQLiteCommand result = new GSQLiteCommand();
            result.GCommandText = "INSERT INTO TB_RESULT(time,mode) VALUES(@time,@mode);";
            result.ParametersAddWithValue("@time", time);
            result.ParametersAddWithValue("@mode", mode);
            GSQLiteCommand note = new GSQLiteCommand();
            note.GCommandText = "INSERT INTO VOTE_NOTES(DATETIME,VOTE_MODE) VALUES(@datetime,@mode);";
            note.ParametersAddWithValue("@datetime", time + "," + discussion);
            note.ParametersAddWithValue("@mode", mode);
            db.insert_db(new List<GSQLiteCommand> { result, note });
            // The new session's id is taken as the largest rowid in TB_RESULT after the insert,
            // and the per-unit rows below link to it.
            int pid = Convert.ToInt32(db.GetDataTable("select max(rowid) from TB_RESULT").Rows[0][0]);

            // A unit shown on several pages is recorded once, with the result from the earliest
            // page in page order.
            HashSet<int> recorded = new HashSet<int>();
            foreach (PageDrawFrom page in pages)
            {
                foreach (DataRow row in pageResults(page).Rows)
                {
                    int id = (int)row["ID"];
                    if (recorded.Add(id))
                        db.insert_tb_result(id, row["Name"].ToString(), row["Detail"].ToString(), pid, Model_mynode.IsSignVote);
                }
            }
            // m_sqliteCmdList2 is written once, after every page has been processed.
            db.insert_db(db.m_sqliteCmdList2);
            // Keyed by the time string to the second, so a second session in the same second
            // replaces the earlier entry.
            Model_mynode.Comargs.SignVoteList[time] = new VoteInfomation { discussionName = discussion, mode = mode, time = time };
        }

        /// <summary>
        /// 退出投票、选举、评级：回到会议状态
        /// </summary>
        public override void OnEndVoteChangeImage()
        {
            drawArea.CurVoteMode = "会议";
            foreach (DrawRectangle seat in Items<DrawRectangle>())
            {
                // Tickets go back to "no" so the next vote starts clean, while the sign flags are
                // kept.
                seat.ticket = "no";
            }
            Redraw(Items<DrawRectangle>());
        }

        /// <summary>
        /// 本页面有按钮正在进行表决或签到（已开始、未退出）
        /// </summary>
        public override bool DrawButtonState()
        {
            // Projection buttons are excluded. Any default button that is not in its start state
            // counts as running.
            return Items<DrawButton>().Any(button => button.Bdefault && button.code1 != "投影" && !button.IsStart);
        }

        /// <summary>
        /// 本页面的主机正在进行 votemode（"投票"或"签到"）
        /// </summary>
        public override bool DrawHostState(string votemode)
        {
            // A votemode of "签到" checks the hosts' sign flag, and any other value checks the vote
            // flag. One host is enough.
            return Items<DrawHost>().Any(host => votemode == "签到" ? !host.Bstartsign : !host.Bstart);
        }
        #endregion

        #region 茶水、单元信息
        /// <summary>
        /// 单元 pro 申请茶水
        /// </summary>
        public override void WaterdealWith(string pro)
        {
            ChangeSeats(pro, seat => seat.callwater = true);
        }

        /// <summary>
        /// 单元 id 的茶水已处理或已取消
        /// </summary>
        public override void ChangeWaterImage(string id)
        {
            ChangeSeats(id, seat => seat.callwater = false);
        }

        /// <summary>
        /// Arg 为 true 时返回单元的座位号，false 时返回姓名；本页面没有该单元时为 null
        /// </summary>
        public override string MatchUnit(bool Arg, string id_name)
        {
            // Only the first matching seat is used. id_name is parsed as a unit number, so a
            // non-numeric value returns null.
            DrawRectangle seat = Seats(id_name).FirstOrDefault();
            if (seat == null)
                return null;
            return Arg ? seat.SeatID : seat.personName;
        }

        /// <summary>
        /// 从人员信息更新座位的姓名、职务、性别
        /// </summary>
        public override void OnUpdateRectangle(int id, string name, string position, string sex)
        {
            ChangeSeats(id.ToString(), seat =>
            {
                seat.personName = name;
                seat.position = position;
                seat.sex = sex;
            });
        }

        /// <summary>
        /// 各单元的桌牌（姓名、职务），连接主机后发给单元；listinfo 里已有的单元不再加
        /// </summary>
        public override List<ShowData> GetMikeInfo(List<ShowData> listinfo)
        {
            foreach (DrawRectangle seat in Items<DrawRectangle>())
            {
                // Skips units already in listinfo, such as those added from another page, and
                // seats with neither a name nor a position. listinfo is changed in place and also
                // returned.
                if (listinfo.Any(data => data.MicID == seat.MicID) || (string.IsNullOrEmpty(seat.personName) && string.IsNullOrEmpty(seat.position)))
                    continue;
                listinfo.Add(new ShowData { MicID = seat.MicID, Name = seat.personName, Office = seat.position });
            }
            return listinfo;
        }
        #endregion

        #region 投影
        /// <summary>
        /// 会议按钮的表决、签到事件（"StartVotePage"…）按投影页面设置（SetProjectWindow）切换投影页面
        /// </summary>
        public void m_MyEvent_switchProjectWindow(string name)
        {
            int id = Model_mynode.ProjectWindowPage.GetPageID(name);
            BDigForm page = Model_mynode.ListNodes.OfType<BDigForm>().FirstOrDefault(p => p.PageId == id);
            // An unknown page name or id finds no page, and nothing changes.
            if (page == null)
                return;
            MarkProjected(Model_mynode, page);
            RootNodeSingle.GetInstance().MainFrm?.RefreshMain();
        }

        /// <summary>
        /// 开始投影到 id 页面：投影到该页面的按钮换成"结束投影"，该页面成为投影页面并打开投影
        /// </summary>
        public override void OpenProjectChangButtonState(int id)
        {
            SetProjectButtons(id, false);
            // Every page updates its own buttons for id, but only the page with that id becomes
            // the projected page.
            if (PageId != id)
                return;
            MarkProjected(Model_mynode, this);
            RootNodeSingle.GetInstance().MainFrm?.ProjectControlButton(true, false);
        }

        /// <summary>
        /// 结束投影到 id 页面：按钮换回"开始投影"并关闭投影
        /// </summary>
        public override void CloseProjectChangeButtonState(int id)
        {
            SetProjectButtons(id, true);
            // Only the page with that id closes the projection.
            if (PageId == id)
                RootNodeSingle.GetInstance().MainFrm?.ProjectControlButton(false, true);
        }

        private void SetProjectButtons(int id, bool start)
        {
            // Only projection buttons that point at page id are changed.
            foreach (DrawButton button in Items<DrawButton>().Where(b => b.code1 == "投影" && b.ProjectID == id))
            {
                button.IsStart = start;
                button.IsEnd = !start;
                // The start state shows the start text, and the end state shows the end text.
                button.showText = start ? button.startProject : button.endProject;
            }
            drawArea.Refresh();
        }

        /// <summary>
        /// target 成为会议的投影页面（ProjectionState），其余页面不再是
        /// </summary>
        public static void MarkProjected(MeetNode meet, BDigForm target)
        {
            foreach (BDigForm page in meet.ListNodes.OfType<BDigForm>())
            {
                // target is set true and every other page false. Scene pages also set the same
                // flag on their document.
                page.ProjectionState = page == target;
                if (page is PageDrawFrom) ((PageDrawFrom)page).drawArea.drawAreaDoc.IsProjective = page == target;
            }
        }
        #endregion
    }
}
