/*
 * Serves as the base main window. When constructed, it links the shared solution explorer and the
 * root-node singleton to each other and to the form. It also declares, as virtual methods, the UI
 * hooks that other code calls on the main window. In this class every hook is empty and every page
 * factory returns null, so all behaviour comes from a derived form. The RootNodeSingle singleton
 * keeps a reference back to the form, and static helpers such as Common reach the main window
 * through it.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Code.DataInfo;
using Code.Sqlite;
using log4net;
using Code.DigFrm;
using System.Data.OleDb;

namespace Code
{
    public partial class BMainFrm : Form
    {
        public string NAME;
        public string TEXT;
        public bool canrecive = false;
        public bool IsSave = false;
        public Frm_IsOnline frm = null;
        public string VoteMode;
        /// <summary>
        /// GetInstance returns one shared object, so every BMainFrm and every other caller work on
        /// the same root node.
        /// </summary>
        private RootNodeSingle m_RootNodeSingle = RootNodeSingle.GetInstance();

        /// <summary>
        /// 用户关联节点
        /// </summary>
        public DigFrm.SolutionExplorer m_solutionExplorer = new DigFrm.SolutionExplorer();
        /// <summary>
        /// Marked volatile so that a write on one thread is seen by reads on another without a
        /// lock.
        /// </summary>
        public volatile bool isActive = false;

        public BMainFrm()
        {
            // Controls are built first, and only then are the explorer and the singleton pointed
            // at this form.
            InitializeComponent();
            this.m_solutionExplorer.BMainFrm = this;
            this.m_solutionExplorer.RootNode = this.m_RootNodeSingle;
            // The singleton holds a single MainFrm, so the most recently constructed form replaces
            // any earlier one. Common.SwitchMode and GetCuurrentSecondaryLevelID reach the window
            // through this link.
            this.m_RootNodeSingle.MainFrm = this;
        }

        
        public RootNodeSingle RootNodeSingle
        {
            get { return this.m_RootNodeSingle; }
        }
        public Code.DigFrm.SolutionExplorer SolutionExplorer
        {
            get { return m_solutionExplorer; }
        }
        public virtual void OnChangeMainTitleText()
        {
        }
        public virtual void Onchangetoolbutton()
        { }
        // 得到根节点之后开始OnShowBDigFrm
        public virtual void OnShowBDigFrm(BDigForm pageFrm)
        { }
        public virtual void enablebtn(bool key)
        { }
        /// <summary>
        /// 根据登录状态，决定主界面左侧文件树、工具栏图标的显示
        /// </summary>
        public virtual void OnChageMainUIOfLoginType()
        {
            ;
        }

        public virtual void OpenDig(string templateFilePath)
        { }


        /// <summary>
        /// 审核文件界面的显示
        /// </summary>
        /// <param name="pageFrm">页面区域</param>
        public virtual void OnOpenViewPage(BDigForm pageFrm)
        { }
        /// <summary>
        /// 系统消息
        /// </summary>
        /// <param name="emsg">消息内容</param>
        public virtual void OnShowErrorMsg(string emsg)
        {
        }

        /// <summary>
        /// 新建页面
        /// </summary>
        /// <param name="mNode">节点信息</param>
        /// <param name="pageType">页面的类型，编辑、审核等</param>
        public virtual BDigForm CreateNewDigFrm(MeetNode mNode, EPageType pageType
            )
        {
            // The base form creates no page, so callers get null unless a subclass overrides this.
            return null;
        }
        /// <summary>
        /// 新建页面
        /// </summary>
        public virtual BDigForm CreateNewDigFrm(MeetNode mNode, string newpagename
            )
        {
            // Returns null as well; a named page exists only through an override.
            return null;
        }
        public virtual BDigForm LoadNewDigFrm(MeetNode mNode, EPageType pageType

            )
        {
            // Loading a page is also left to subclasses, and the base returns null.
            return null;
        }
        public virtual void encryption(bool islock)
        { }
        public virtual void showtool(bool on)
        { }
        public virtual void exitonline()
        { }
        public virtual void exitbreakdown()
        {
        }
        public virtual void exiticsign()
        {
        }
        public virtual void RefreshMain()
        { }
        public virtual void WaterEvent()
        { }
        public virtual void ProjectControlButton(Boolean Open, Boolean Cancel)
        { }
        public virtual void WaterCloseEvent()
        { }
    }
}
