/*
 * A page shown as a dockable tab in the main window that is also a node in the meeting tree: it
 * keeps a parent link and a list of child nodes in which titles act as unique keys. It also stores
 * page state such as type, rectangle, id, lock and projection flags, and two double buffers.
 * Almost every other member is a virtual hook that does nothing or returns a default value, so
 * callers can invoke any hook on any page and subclasses override only the ones they need. The
 * tab's context menu and a tab double-click drive the page's own behaviour. A title edit is
 * checked against the titles of the parent's other children, then passed to every page of the
 * current meeting through SetButtonPageName, and finally the solution tree is refreshed.
 */
using Code.DataInfo;
using Code.DigFrm;
using Code.Sqlite;
using NetCommunicate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Code
{
    /// <summary>
    /// Being an IBaseNode, a page sits in the same tree as other nodes, and being a DockContent, it
    /// appears as a tab in the dock panel.
    /// </summary>
    public class BDigForm : DockContent, IBaseNode
    {
        #region IBaseNode的属性
        /// <summary>
        /// 每个对话框关联的界面
        /// </summary>
        private BMainFrm m_ParentWin;

        /// <summary>
        /// 会议窗口类型定义
        /// </summary>
        private EPageType m_pageType = EPageType.EPage_Up;

        /// <summary>
        /// 当前窗口的大小坐标
        /// </summary>
        private Rectangle m_pageRect;

        /// <summary>
        /// 窗口类型
        /// </summary>
        protected EnumNoteType m_NodeType = EnumNoteType.PAGE_TYPE;

        /// <summary>
        /// 记录窗口在列表的索引
        /// </summary>
        private int showCount;

        /// <summary>
        /// 当前窗口投影状态
        /// </summary>
        private bool m_ProjectionState = false;

        /// <summary>
        /// 保存当前大会子对象
        /// </summary>
        private List<IBaseNode> m_ListNodes = new List<IBaseNode>();

        /// <summary>
        /// 下面为双缓冲定义
        /// </summary>
        private BufferedGraphicsContext m_Buffcontext = new BufferedGraphicsContext();

        /// <summary>
        /// 窗口的双缓冲1
        /// </summary>
        private BufferedGraphics m_BuffGraphics;

        /// <summary>
        /// 窗口的双缓冲2
        /// </summary>
        private BufferedGraphics m_BuffGraphics2;

        /// <summary>
        /// 页面id
        /// </summary>
        private int m_pageid;

        /// <summary>
        /// 窗口是否锁定
        /// </summary>
        private bool m_IsLock = false;

        /// <summary>
        /// 保存当前父对象
        /// </summary>
        private IBaseNode m_NodeParent = null;

        #endregion

        /// <summary>
        /// Designer container; Dispose releases it, and with it the context menu that was created
        /// inside it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Only the constructor that takes a BMainFrm attaches this menu to the tab, so pages built
        /// with the parameterless constructor have no right-click tab menu.
        /// </summary>
        private ContextMenuStrip contextMenuStripTab;
        private ToolStripMenuItem ToolStripEditTitle;
        private ToolStripMenuItem ToolStripClose;
        private ToolStripMenuItem ToolStripCloseAll;

        /// <summary>
        /// Backing field for IsShowPictrue1, true by default; this class only stores and returns
        /// it.
        /// </summary>
        private bool isShowPictrue1 = true;
        /// <summary>
        /// 是否显示包含水印图片
        /// </summary>
        public virtual bool IsShowPictrue1 { get { return isShowPictrue1; } set { isShowPictrue1 = value; } }

        /// <summary>
        /// 记录窗口在列表的索引
        /// </summary>
        public virtual int ShowCount { get { return showCount; } set { showCount = value; } }

        /// <summary>
        /// Backing field for IsRun, true by default; this class only stores and returns it, so its
        /// meaning rests with the code that sets and reads it.
        /// </summary>
        private bool isRun = true;

        public virtual bool IsRun { get { return isRun; } set { isRun = value; } }

        /// <summary>
        /// 设备默认不能连接
        /// </summary>
        ELoginType m_loginType = ELoginType.INVALID_USER_LOGIN;

        /// <summary>
        /// Setting the login type also calls SetToolBar, which is empty here, so a subclass can
        /// refresh its toolbar each time the login state changes.
        /// </summary>
        public ELoginType LoginType
        {
            get { return m_loginType; }
            // The field is assigned before SetToolBar runs, so an override that reads LoginType
            // already sees the new value.
            set { m_loginType = value; this.SetToolBar(); }
        }

        /// <summary>
        /// Shared root singleton, fetched once per page; the title-edit and delete handlers reach
        /// the current meeting, the main frame and page deletion through it.
        /// </summary>
        public RootNodeSingle m_RootNode = RootNodeSingle.GetInstance();

        /// <summary>
        /// Parameterless constructor: it builds the controls and localizes the menu captions, but
        /// it leaves ParentWin null and does not attach the tab menu.
        /// </summary>
        public BDigForm()
        {
            InitializeComponent();
            // ChangeLangeage writes to menu items that InitializeComponent creates, so it must run
            // after it.
            ChangeLangeage();
        }

        public BDigForm(BMainFrm parentWin)
        {
            // The controls must exist before the tab context menu is assigned and before the
            // captions are localized.
            InitializeComponent();
            this.m_ParentWin = parentWin;
            // Attaching the menu to the tab strip gives the tab its right-click commands: edit
            // title, close this page and close all.
            this.TabPageContextMenuStrip = contextMenuStripTab;
            ChangeLangeage();
        }
        /// <summary>
        /// 保存当前窗口投影状态
        /// </summary>
        public bool ProjectionState { get { return this.m_ProjectionState; } set { this.m_ProjectionState = value; } }

        /// <summary>
        /// 每个对话框关联的界面
        /// </summary>
        public BMainFrm ParentWin { get { return this.m_ParentWin; } set { this.m_ParentWin = value; } }
        /// <summary>
        /// 会议窗口类型定义
        /// </summary>
        public virtual EPageType PageType { get { return this.m_pageType; } set { this.m_pageType = value; } }

        /// <summary>
        /// 当前窗口的大小坐标
        /// </summary>
        public Rectangle PageRect { get { return this.m_pageRect; } set { this.m_pageRect = value; } }

        /// <summary>
        /// 下面为双缓冲定义
        /// </summary>
        public BufferedGraphicsContext Buffcontext { get { return this.m_Buffcontext; } }

        /// <summary>
        /// 窗口的双缓冲1
        /// </summary>
        public BufferedGraphics BuffGraphics
        {
            get { return m_BuffGraphics; }
            set
            {
                // Assigning a new buffer disposes the one it replaces, and assigning null disposes
                // the current buffer. Code that read the old buffer earlier must not keep using it
                // after a replacement.
                if (this.m_BuffGraphics != null)
                {
                    this.m_BuffGraphics.Dispose();
                }
                this.m_BuffGraphics = value;
            }
        }
        /// <summary>
        /// 窗口的双缓冲2
        /// </summary>
        public BufferedGraphics BuffGraphics2
        {
            get { return this.m_BuffGraphics2; }
            set
            {
                // Same replacement rule as BuffGraphics: the previous second buffer is disposed
                // whenever a new value, including null, is assigned.
                if (this.m_BuffGraphics2 != null)
                {
                    this.m_BuffGraphics2.Dispose();
                }
                this.m_BuffGraphics2 = value;
            }

        }
        /// <summary>
        /// 当前大会名字
        /// </summary>
        public string TitleName { get { return this.Text; } set { this.Text = value; this.Update(); } }
        /// <summary>
        /// 页面id
        /// </summary>
        public int PageId { get { return this.m_pageid; } set { this.m_pageid = value; } }

        /// <summary>
        /// 窗口类型
        /// </summary>
        public EnumNoteType NodeType { get { return this.m_NodeType; } }
        /// <summary>
        /// 窗口是否锁定
        /// </summary>
        public bool IsLock { get { return this.m_IsLock; } set { this.m_IsLock = value; } }
        /// <summary>
        /// 保存当前大会子对象
        /// </summary>
        public List<IBaseNode> ListNodes { get { return m_ListNodes; } }
        /// <summary>
        /// 保存当前父对象
        /// </summary>
        public IBaseNode NodeParent { get { return this.m_NodeParent; } set { this.m_NodeParent = value; } }
        /// <summary>
        /// 获取窗口枚举对象
        /// </summary>
        public System.Collections.IEnumerable DictValueEnumes
        {
            get
            {
                // Yields the children lazily, in insertion order, straight from the live list;
                // adding or removing children during the loop makes the enumerator throw
                // InvalidOperationException.
                foreach (IBaseNode node in m_ListNodes)
                    yield return node;
            }
        }
        /// <summary>
        /// 复制窗口的结构
        /// </summary>
        public virtual TreeNode TreeNodeClone
        {
            get
            {
                // Returns a new, childless tree node labelled with the current title each time it
                // is read, so the caller owns the copy.
                return new TreeNode(this.TitleName);
            }
        }
        /// <summary>
        /// 获取子对象数目
        /// </summary>
        public int DectNodeCount
        {
            // Counts direct children only, not their descendants.
            get { return this.m_ListNodes.Count; }
        }
        /// <summary>
        /// 获取索引值
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public IBaseNode ListNodeAt(int index)
        {
            // ElementAt on a List indexes it directly; an index outside 0 to Count-1 throws
            // ArgumentOutOfRangeException.
            return m_ListNodes.ElementAt(index);
        }
        /// <summary>
        /// 增加子对象
        /// </summary>
        /// <param name="node"></param>
        public bool ListNodeAdd(IBaseNode node)
        {
            // Titles must be unique among the children. For example, if a child titled "A" exists,
            // adding another node titled "A" returns false and leaves the list unchanged.
            if (this.ListNodeFindChirdByName(node.TitleName) != null)
            {
                return false;
            }
            // The parent link is set only when the add succeeds, so a rejected node keeps whatever
            // parent it had before.
            node.NodeParent = this;
            m_ListNodes.Add(node);

            return true;
        }

        /// <summary>
        /// 通过名字查找子对象
        /// </summary>
        /// <param name="name"></param>
        public IBaseNode ListNodeFindChirdByName(string name)
        {
            // Linear search in insertion order; string.Equals is an ordinal, case-sensitive
            // comparison, so "a" does not match "A". The first match is returned.
            foreach (IBaseNode node in this.m_ListNodes)
            {
                if (node.TitleName.Equals(name))
                {
                    return node;
                }
            }
            // With no match, including a null name, the result is null.
            return null;
        }
        /// <summary>
        /// 通过对象查找子对象
        /// </summary>
        /// <param name="bNode"></param>
        public IBaseNode ListNodeFindChirdByObj(IBaseNode bNode)
        {
            foreach (IBaseNode node in this.m_ListNodes)
            {
                // Comparison goes through the child's Equals, which for a form means reference
                // identity unless a subclass overrides it; the stored instance is returned.
                if (node.Equals(bNode))
                {
                    return node;
                }
            }
            return null;
        }
        /// <summary>
        /// 删除子对象
        /// </summary>
        /// <param name="name"></param>
        public void ListNodeRemove(string name)
        {
            // Finds the first child with exactly this title and removes that one; an unknown name
            // changes nothing.
            IBaseNode node = this.ListNodeFindChirdByName(name);
            if (node != null)
            {
                // The removed node keeps its NodeParent; only this list forgets it.
                m_ListNodes.Remove(node);
            }
        }

        /// <summary>
        /// 更改multilangwork的语言选项
        /// </summary>
        public void ChangeLangeage()
        {
            // Replaces the fixed captions set in InitializeComponent with text looked up by key in
            // the language tables; call this again after a language switch to refresh the menu.
            ToolStripEditTitle.Text = LanguageHelper.get("b_dig_form_title_edit");
            ToolStripClose.Text = LanguageHelper.get("b_dig_form_close_current");
            ToolStripCloseAll.Text = LanguageHelper.get("b_dig_form_close_all");
        }

        /// <summary>
        /// Base persistence hooks do nothing, so a page type that has data to store in or load from
        /// SQLite must override both.
        /// </summary>
        public virtual void AddInsertCommand(DigSqlite msqlite) { }
        public virtual void LoadDataFromSqlite(MeetNode meet, DataRow dRow) { }
        /// <summary>
        /// Null tells the caller that this page has no toolbar to merge.
        /// </summary>
        public virtual ToolStrip GetMergeToolStrip() { return null; }
        /// <summary>
        /// 接收pdacmd启动消息
        /// </summary>
        /// <param name="hex"></param>
        public virtual void OnDataRecv(string hex) { }
        /// <summary>
        /// 隐藏版本信息
        /// </summary>
        public virtual void HiddenToolBarVersionVis() { }
        /// <summary>
        /// 通过主板接收话筒动作数据
        /// </summary>
        /// <param name="hex"></param>
        public virtual void OnMicAction(string hex) { }

        /// <summary>
        /// 设置指定Id的IC卡话筒刷卡
        /// </summary>
        /// <param name="micId"></param>
        public virtual void OnMicSignAction(int micId) { }

        /// <summary>
        /// 设置指定Id的IC卡话筒刷卡
        /// </summary>
        /// <param name="micId"></param>
        public virtual void OnMicUnSignAction(int micId) { }

        /// <summary>
        /// 换类型触发三项界面状态
        /// </summary>
        /// <param name="model">麦模式</param>
        public virtual void OnChangetype(string model) { }
        /// <summary>
        /// 45类型连接成功后需回复话筒网络状态
        /// </summary>
        public virtual void OnRefresh()
        {

        }

        /// <summary>
        /// 45类型需回复话筒线路连接状态
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="hex"></param>
        public virtual void OnMiconline(bool flag, string hex) { }

        /// <summary>
        /// 44类型需回复话筒线路连接状态
        /// </summary>
        /// <param name="flag">是否在线</param>
        /// <param name="micId">话筒号</param>
        public virtual void OnMiconline(bool flag, int micId, bool online) { }

        /// <summary>
        /// 界面话筒数目
        /// </summary>
        public virtual int Pagegetmicnum()
        {
            // Base pages report zero microphones.
            return 0;
        }

        /// <summary>
        /// 摄像机跟踪会议主席位界面投票成功调用
        /// </summary>
        public virtual void InitTicket()
        {

        }

        /// <summary>
        /// 投票成功摄像机跟踪界面操作
        /// </summary>
        public virtual void EnterSign()
        {

        }

        /// <summary>
        /// 投票界面投票后切换界面状态
        /// </summary>
        public virtual void OnEndVoteChangeImage()
        {

        }

        /// <summary>
        /// 发起投票检查结果是否已经存在
        /// </summary>
        public virtual void CheckVoteResult()
        {

        }

        /// <summary>
        /// 结束投票发送结果集
        /// </summary>
        public virtual DataTable OnEndVote(string msg)
        {
            // Base pages produce no vote result table, so callers receive null.
            return null;
        }

        /// <summary>
        /// 结束签到发送结果集
        /// </summary>
        public virtual DataTable OnEndSign()
        {
            // Base pages produce no sign-in result table, so callers receive null.
            return null;
        }
        /// <summary>
        /// 界面更改话筒ID
        /// </summary>
        public virtual void SingChangeMicId(int newId, int oldId)
        {

        }

        public virtual void SendPicture(Bitmap image)
        {

        }

        /// <summary>
        /// 更新电子状态
        /// </summary>
        public virtual void OnUpdeStatis(int one, int two, int three, int four, int five)
        {

        }

        /// <summary>
        /// 更新快捷键名称
        /// </summary>
        public virtual void OnUpdateRectangle(int id, string name, string position, string sex)
        {
        }

        /// <summary>
        /// 更新动态会议信息区
        /// </summary>
        public virtual void OnUpdatDynamicMeetingInfo(int idx, string text)
        {
        }

        /// <summary>
        /// 更新动态投票倒计时区
        /// </summary>
        public virtual void OnUpdatDynamicVoteCountdown(string discussion, string text)
        {
        }

        /// <summary>
        /// 目标星卡
        /// </summary>
        public virtual int OnUpDestCard(ref int updatacount)
        {
            // The ref count is neither changed nor incremented here; the value passed in is simply
            // returned.
            return updatacount;
        }

        /// <summary>
        /// 获取ID
        /// </summary>
        public virtual string OngetIDs(ref string idlst)
        {
            // Leaves idlst unchanged and returns null.
            return null;
        }

        /// <summary>
        /// 更新电子屏状态
        /// </summary>
        public virtual void OnUpdeDynamicText(int one, int two, int three, int four, int five, int people)
        {

        }

        /// <summary>
        /// 会议只有一个主席
        /// </summary>
        public virtual int OnHostIsonly()
        {
            // Base default of zero for the single-chair check.
            return 0;
        }

        /// <summary>
        /// 会议只有一个申请
        /// </summary>
        /// <returns></returns>
        public virtual int OnApplyListIsonly()
        {
            // Base default of zero for the single-application check.
            return 0;
        }

        public virtual void OnPaint()
        {

        }

        public virtual void OnRefreshSize()
        {

        }

        /// <summary>
        /// 点击投票统计之后计算投票的结果
        /// </summary>
        public virtual void OnVoteStatis(string msg, bool 显示投票结果 = false)
        {

        }

        /// <summary>
        /// 点击功能键
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="n"></param>
        public virtual void OnMickFunction(string msg, int n)
        {
        }

        /// <summary>
        /// 设置工具栏
        /// </summary>
        protected virtual void SetToolBar()
        {

        }

        /// <summary>
        /// 设置页面属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void OnPageOption(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 名字匹配
        /// </summary>
        /// <param name="Arg">参激，正确或者是错误</param>
        /// <returns>可以返回放回值，放回字符串</returns>
        public virtual string MatchUnit(Boolean Arg, string id_name)
        {
            // Returns null for any argument pair.
            return null;
        }

        /// <summary>
        /// 切换水印id
        /// </summary>
        /// <param name="id"></param>
        public virtual void ChangeWaterImage(string id)
        {

        }
        /// <summary>
        /// 获取会议麦克的信息
        /// </summary>
        /// <returns></returns>
        public virtual List<ShowData> GetMikeInfo(List<ShowData> listinfo)
        {
            // Returns null, not the list passed in, so callers must not expect their list back
            // from the base version.
            return null;
        }

        /// <summary>
        /// 绘制麦克风代表的单位
        /// </summary>
        public virtual void MikeTotal()
        {

        }
        /// <summary>
        /// 获取单位总数
        /// </summary>
        /// <returns></returns>
        public virtual int GetUnitTotal()
        {
            // Base pages report zero units.
            return 0;
        }

        /// <summary>
        /// 显示和隐藏姓名或者职务
        /// </summary>
        public virtual void ShowNameOrPosition(int idx, int show)
        {
        }
        /// <summary>
        /// 设置话筒单位
        /// </summary>
        /// <param name="open">是否开启麦克</param>
        /// <param name="micId">话筒ID</param>
        public virtual void SetMicNameToDynamicText(bool open, int micId, string name, string sex, bool isMaster)
        {

        }

        /// <summary>
        /// 改变按钮的上的原文件名字
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        public virtual void SetButtonPageName(string oldName, string newName)
        {

        }

        /// <summary>
        /// 麦头启用寻呼
        /// </summary>
        public virtual void MikeBreakdown(bool flag, Dictionary<int, BackSendObj> breakDownMicDict)
        {
        }


        public virtual void ICSign(bool flag, bool isSign, int micID)
        {

        }

        /// <summary>
        /// 获取静态区的文本
        /// </summary>
        public virtual List<string> GetStaticTextList()
        {
            // Returns a new empty list on every call, never null, so callers can iterate the
            // result without a null check.
            return new List<string>();
        }

        /// <summary>
        /// 更新语言包
        /// </summary>
        public virtual void RefreshLanauge()
        {

        }

        public virtual void AutoConnect(string ip)
        {
        }

        /// <summary>
        /// 更新麦头音量
        /// </summary>
        /// <param name="volumes"></param>
        public virtual void OnAudioVolume(string ip, string[] volumes)
        {

        }

        /// <summary>
        /// 跟新单通道数据
        /// </summary>
        /// <param name="volume"></param>
        public virtual void OnAudioVolume(string ip, string volume)
        {

        }

        /// <summary>
        /// 如果批处理里面有信号指令，则把指令传给桌卡
        /// </summary>
        /// <param name="singalBatchList"></param>
        public virtual void OnSignalBatch(List<string> singalBatchList)
        {

        }

        /// <summary>
        /// 更新申请列表显示和状态
        /// </summary>
        public virtual void UpdateApplyList()
        {

        }

        /// <summary>
        /// 如果是ic卡被刷掉则刷新这个ID
        /// </summary>
        /// <param name="id"></param>
        public virtual void OnIcCardHandle(int id)
        {
        }

        /// <summary>
        /// 54协议，麦头启用开关
        /// </summary>
        /// <param name="msg"></param>
        public virtual void FirstMikeState(string msg)
        {
        }

        /// <summary>
        /// 54协议，设置第一麦克模式
        /// </summary>
        /// <param name="msg"></param>
        public virtual void FirstHostMode(string msg)
        {
        }

        /// <summary>
        /// 54协议，设置第一麦克参数
        /// </summary>
        /// <param name="msg"></param>
        public virtual void FirstHostArgs(string msg)
        {
        }
        /// <summary>
        /// 关闭网络文件
        /// </summary>
        public virtual void CloseFile()
        {
        }

        /// <summary>
        /// 打开会议刷新授权区
        /// </summary>
        public virtual void OnRefreshArea()
        {
            // Explicit early return; the base page has no authorization area to refresh.
            return;
        }

        /// <summary>
        /// 绘制按钮状态
        /// </summary>
        /// <returns></returns>
        public virtual bool DrawButtonState()
        {
            // False by default, meaning the base page draws no button state.
            return false;
        }

        /// <summary>
        /// 绘制按钮状态
        /// 默认不可显示
        /// </summary>
        /// <returns></returns>
        public virtual bool DrawHostState(string votemode)
        {
            // False for any vote mode; subclasses decide when the host state is drawn.
            return false;
        }

        public virtual void ProjectRefresh()
        {

        }

        public virtual void OpenProjectChangButtonState(int id)
        {

        }
        public virtual void CloseProjectChangeButtonState(int id)
        {

        }
        public virtual void WaterdealWith(string pro)
        {
        }

        public virtual void ClearGraphicsList()
        {
        }
        #region 右键菜单处理
        /// <summary>
        /// 修改标签标题处理效果
        /// </summary>
        public void ToolStripEditTitle_Click(object sender, EventArgs e)
        {
			// A new dialog is created for each edit and seeded with the current title.
			TitleEditFrm titleEditFrm = new TitleEditFrm();
            titleEditFrm.TitleName = this.TitleName;

            if (titleEditFrm.ShowDialog() == DialogResult.OK)
            {
                // If the title is unchanged, nothing is renamed, checked or refreshed.
                if (this.TitleName.Equals(titleEditFrm.TitleName) == true)
                {
                    return;
                }
                // A page with no parent node is never renamed, even after OK, because both the
                // uniqueness check and the rename happen inside this branch.
                IBaseNode node = this.NodeParent;
                if (node != null)
                {
                    // This page is itself among the parent's children, but its title differs from
                    // the new one at this point, so the check cannot match the page itself.
                    if (node.ListNodeFindChirdByName(titleEditFrm.TitleName) != null)
                    {
                        // A sibling already uses the new title; the rename is refused and the old
                        // title stays.
                        MessageBox.Show(LanguageHelper.get("b_dig_form_exist_meet_name"));
                        return;
                    }
                        // The old title is captured before the assignment so that other pages can
                        // map references from the old name to the new one.
                        string oldName = this.TitleName;
                    // Setting TitleName assigns Text and calls Update, so the tab shows the new
                    // title at once.
                    this.TitleName = titleEditFrm.TitleName;

                    // Every page of the current meeting, this one included, receives the old and
                    // new names; children that are not pages are skipped by the type test.
                    foreach (IBaseNode pageNode in m_RootNode.CurMeet.ListNodes)
                    {
                        if (pageNode is BDigForm)
                        {
                            (pageNode as BDigForm).SetButtonPageName(oldName, this.TitleName);
                        }
                    }

                    // The solution tree is refreshed last, after the title and every page's
                    // buttons have changed.
                    m_RootNode.MainFrm.SolutionExplorer.UpdateTreeNode();
                }
            }
          
        }

        protected override void DockCloseActivePageEvent(object sender, EventArgs e)
        {
            // The page is hidden rather than closed or disposed, so the form and its place in the
            // node tree are kept.
            this.DockHandler.Hide();
        }

        private void ToolStripCloseAll_Click(object sender, EventArgs e)
        {
            // Hides every document in the dock panel, whatever its type, working from the array
            // copy that DocumentsToArray returns.
            foreach (IDockContent item in this.DockPanel.DocumentsToArray())
            {
                item.DockHandler.Hide();
            }
        }

        /// <summary>
        /// 双击标签处理效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void DockDoubleClickTabEvent(object sender, EventArgs e)
        {
            // Double-clicking a tab opens the same title editor as the context-menu item.
            ToolStripEditTitle_Click(sender, e);
        }


        private void ToolStripDelete_Click(object sender, EventArgs e)
        {
            // The "close this page" menu item reuses the tab close event, so it only hides the
            // page.
            DockCloseActivePageEvent(sender, e);
        }


        /// <summary>
        /// 获取当前BDigForm对象对应的页面id值
        /// </summary>
        /// <returns></returns>
        public int GetPageId()
        {
            // This is the page's position among its pane's contents, which is separate from the
            // stored PageId; -1 stands for "not found".
            int index = -1;
            try
            {
                // If the page has no pane, or the lookup fails for any other reason, the exception
                // is swallowed and -1 is returned.
                index = this.Pane.Contents.IndexOf(this);
            }
            catch (Exception)
            {
            }

            return index;
        }

        /// <summary>
        /// 设置页面id
        /// </summary>
        /// <param name="id"></param>
        public void SetPageId(int id)
        {
            // Moves the page to the given position within its pane; unlike GetPageId, there is no
            // guard here for a missing pane.
            this.Pane.SetContentIndex(this, id);
        }
        #endregion

        /// <summary>
        /// 删除当前会议节点
        /// </summary>
        public void OnDeletePage(Object sender, EventArgs e)
        {
            // Builds the confirmation text by inserting the page title into a localized format
            // string.
            string info = string.Format(LanguageHelper.get("b_dig_form_delete_page"), TitleName);
            string titleInfo = LanguageHelper.get("b_dig_form_confirm_delete");
            MessageBoxButtons btn = System.Windows.Forms.MessageBoxButtons.YesNo;
            DialogResult result = System.Windows.Forms.MessageBox.Show(info, titleInfo, btn);
            // Only a Yes answer deletes the page; No leaves it untouched.
            if (result == DialogResult.Yes)
            {
                // Deletion goes through the root node rather than this page, so the root decides
                // how the page leaves the meeting.
                m_RootNode.DeletePage(this);
            }
        }

        /// <summary>
        /// This handler is attached in InitializeComponent but is empty, so closing goes ahead
        /// unchanged.
        /// </summary>
        private void BDigForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, which holds the tab context menu, before the base
            // DockContent cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu and its three items and wires their click handlers; the captions
        /// set here are overwritten by ChangeLangeage.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStripTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripEditTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripClose = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripTab
            // 
            this.contextMenuStripTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripEditTitle,
            this.ToolStripClose,
            this.ToolStripCloseAll});
            this.contextMenuStripTab.Name = "contextMenuStripTab";
            this.contextMenuStripTab.Size = new System.Drawing.Size(119, 70);
            // 
            // ToolStripEditTitle
            // 
            this.ToolStripEditTitle.Name = "ToolStripEditTitle";
            this.ToolStripEditTitle.Size = new System.Drawing.Size(118, 22);
            this.ToolStripEditTitle.Text = "标题修改";
            this.ToolStripEditTitle.Click += new System.EventHandler(this.ToolStripEditTitle_Click);
            // 
            // ToolStripClose
            // 
            this.ToolStripClose.Name = "ToolStripClose";
            this.ToolStripClose.Size = new System.Drawing.Size(118, 22);
            this.ToolStripClose.Text = "关闭该页";
            this.ToolStripClose.Click += new System.EventHandler(this.ToolStripDelete_Click);
            // 
            // ToolStripCloseAll
            // 
            this.ToolStripCloseAll.Name = "ToolStripCloseAll";
            this.ToolStripCloseAll.Size = new System.Drawing.Size(118, 22);
            this.ToolStripCloseAll.Text = "全部关闭";
            this.ToolStripCloseAll.Click += new System.EventHandler(this.ToolStripCloseAll_Click);
            // 
            // BDigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(445, 266);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.Name = "BDigForm";
            this.Text = " ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BDigForm_FormClosing);
            this.contextMenuStripTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
