/*
 * Shows the meetings held by the root model, and the pages under each meeting, as a tree in a
 * dockable tool window, and handles the toolbar and right-click menu actions on them. Each change
 * edits the model first and then calls UpdateTreeNode, which clears the tree and rebuilds it from
 * the model. Tree nodes and model nodes are not linked by reference. FindBaseNode and FindTreeNode
 * match them by the chain of titles from the top level down, so a lookup takes the first sibling
 * whose title matches. Copy and paste pass a page between meetings through the meetname and
 * pagename fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Data;
using System.Windows.Forms;

using Code.DataInfo;
using Code.DigFrm;
using Code.Properties;
using Code.Sqlite;

using Excel;

using log4net;
using log4net.Config;
using log4net.Repository;

using WeifenLuo.WinFormsUI.Docking;


namespace Code.DigFrm
{
    public partial class SolutionExplorer : ToolWindow
    {
        /// <summary>
        /// Main frame used to create page forms and to enable or disable its buttons. It must be
        /// assigned before the new-page, import, paste, create or delete actions run.
        /// </summary>
        private BMainFrm m_BMainFrm;

        /// <summary>
        /// Root model that the tree is built from and searched against. SolutionExplorer_Load reads
        /// it through RootNode and then rebuilds the tree from it, so it must be set before the
        /// window loads.
        /// </summary>
        private RootNodeSingle m_RootNodeSingle;

        /// <summary>
        /// Instance from RootNodeSingle.GetInstance. It is used for the login type, for removing a
        /// deleted meeting and for the empty-list check, while the other methods use
        /// m_RootNodeSingle.
        /// </summary>
        private RootNodeSingle m_RootNode = RootNodeSingle.GetInstance();

        public SolutionExplorer()
        {
            InitializeComponent();
            // Applies the current language after the designer has created the controls, so it must
            // come after InitializeComponent.
            LanguageHelper.SetLang(LanguageHelper.LANG, this, this.GetType(), false);
        }

        //刷新界面语言
        public void refreshLanguage()
        {
            // Replaces each menu, button and caption text with the string for the current
            // language, so a language change takes effect without rebuilding the window.
            this.TabText = LanguageHelper.get("solution_explore_meeting_manager");
            this.ContextDeleteMeet.Text = LanguageHelper.get("solution_explore_delete_meeting");
            this.ContextLoadPdf.Text = LanguageHelper.get("solution_explore_import_pdf");
            this.ContextLockUnLockMeet.Text = LanguageHelper.get("solution_explore_lock_unlock");
            this.ContextMeetInfo.Text = LanguageHelper.get("solution_explore_meeting_attr");
            this.ContextNewPage.Text = LanguageHelper.get("solution_explore_newpage");
            this.contextSetCurrent.Text = LanguageHelper.get("solution_explore_set_current");
            this.CopyToolStripMenuItem.Text = LanguageHelper.get("solution_explore_copy");
            this.groupBox1.Text = LanguageHelper.get("solution_explore_meeting_control");
            this.pageContextDelete.Text = LanguageHelper.get("solution_explore_deletepage");
            this.pageContextEditTitle.Text = LanguageHelper.get("solution_explore_update_title");
            this.pageContextOption.Text = LanguageHelper.get("solution_explore_page_attr");
            this.pageContextShow.Text = LanguageHelper.get("solution_explore_show_page");
            this.PastToolStripMenuItem.Text = LanguageHelper.get("solution_explore_past");
            this.toolStripBtnAddMeetNode.Text = LanguageHelper.get("solution_explore_new_meeting");
            this.toolStripBtnShowLock.Text = LanguageHelper.get("solution_explore_lock_meeting");
        }

        public BMainFrm BMainFrm
        {
            get { return m_BMainFrm; }
            set { m_BMainFrm = value; }
        }

        public RootNodeSingle RootNode
        {
            get { return m_RootNodeSingle; }
            set { m_RootNodeSingle = value; }
        }

        public IBaseNode MineSelectNode
        {
            // Maps the selected tree node back to its model node, or gives null when nothing is
            // selected.
            get { return FindBaseNode(treeViewList.SelectedNode); }
            set
            {
                // When the value is not in the tree, the first top-level node is selected instead.
                // When the tree is empty, the selection is cleared to null.
                TreeNode target = FindTreeNode(value);   //先找
                if (target == null && treeViewList.Nodes.Count > 0)
                {
                    target = treeViewList.Nodes[0];      //若没有则加树第一个节点设置为最初选中节点
                }
                treeViewList.SelectedNode = target;      //选中
            }
        }

        /// <summary>
        /// Linear search by title. It returns the first match, or null when no child has that
        /// title.
        /// </summary>
        private IBaseNode SubFindBaseNode(string name, IEnumerable iTable)
        {
            foreach (IBaseNode item in iTable)
            {
                if (item.TitleName.Equals(name)) return item;
            }
            return null;
        }

        /// <summary>
        /// Collects the texts from the clicked node up to the top level, so the list runs leaf
        /// first. It then descends the model from the root in reverse order. For a page "P1" under
        /// meeting "M", the list is ["P1","M"]: "M" is looked up among the root's children and then
        /// "P1" among M's children. A missing title at any level gives null.
        /// </summary>
        public IBaseNode FindBaseNode(TreeNode tNode)
        {
            if (tNode == null) return null;
            List<string> nameList = new List<string>();
            TreeNode cur = tNode;
            for (; cur != null; cur = cur.Parent)
            {
                nameList.Add(cur.Text);
            }
            int count = nameList.Count;
            IBaseNode bNode = null;
            // The search starts from the root's children because a top-level tree node is a
            // meeting, not the root.
            IEnumerable table = m_RootNodeSingle.DictValueEnumes;
            while (count-- > 0)
            {
                bNode = SubFindBaseNode(nameList[count], table);
                if (bNode == null) return null;
                table = bNode.DictValueEnumes;
            }
            return bNode;

        }

        /// <summary>
        /// Same first-match-by-text search as SubFindBaseNode, but over tree nodes.
        /// </summary>
        private TreeNode SubFindTreeNode(string name, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Text.Equals(name)) return node;
            }
            return null;
        }


        /// <summary>
        /// Mirror of FindBaseNode. It walks up the model and stops before the node whose NodeParent
        /// is null, so the root's own title is never part of the path. A node with no parent gives
        /// an empty path and returns null.
        /// </summary>
        public TreeNode FindTreeNode(IBaseNode bNode)
        {
            if (bNode == null) return null;
            List<string> nameList = new List<string>();
            IBaseNode cur = bNode;
            for (; cur.NodeParent != null; cur = cur.NodeParent)
            {
                nameList.Add(cur.TitleName);
            }
            int count = nameList.Count;
            TreeNode gNode = null;
            TreeNodeCollection nodes = treeViewList.Nodes;
            while (count-- > 0)
            {
                gNode = SubFindTreeNode(nameList[count], nodes);
                if (gNode == null) return null;
                nodes = gNode.Nodes;
            }
            return gNode;
        }

        //主窗口处理显示
        private void SolutionExplorer_Load(object sender, EventArgs e)
        {
            //是否锁定会议
            if (RootNode.IsLock)
            {

                // Sets the toolbar image from the saved lock state before the first build, so the
                // image and the filtering agree from the start.
                this.toolStripBtnShowLock.Image = Resources.锁定;
            }
            else
            {
                this.toolStripBtnShowLock.Image = Resources.解锁;
            }

            UpdateTreeNode();       //更新会议列表
        }

        public event MeetInfoEventHandler MeetInfoSelectChanged;

        /// <summary>
        /// Raises MeetInfoSelectChanged only when a handler is attached.
        /// </summary>
        private void OnMeetInfoSelectChanged(MeetNode meetInfo)
        {
            if (MeetInfoSelectChanged != null)
                MeetInfoSelectChanged(this, new MeetInfoEventArgs(meetInfo));
        }

        /// <summary>
        /// Recursively adds each child of bNote and then that child's own children. A locked item
        /// is skipped, together with its whole subtree, while the root is locked. curFlag is set
        /// when the current meeting is added, which tells UpdateTreeNode whether to pick a
        /// fallback.
        /// </summary>
        private void AddNodeToTreeView(TreeNodeCollection chirds, IBaseNode bNote, ref bool curFlag)
        {
            foreach (IBaseNode item in bNote.DictValueEnumes)
            {
                //如果进程被锁定并且会议室过场被锁定时则不更新会议列表
                if (item.IsLock && RootNode.IsLock) continue;
                TreeNode newNode = item.TreeNodeClone;
                if (item.IsLock)
                {
                    // Locked items are underlined. The bold font below is applied after this, so a
                    // locked current meeting shows bold only.
                    newNode.NodeFont = new Font(treeViewList.Font, FontStyle.Underline);
                }
                if (item.NodeType == EnumNoteType.MEET_TYPE)
                {
                    if ((item as MeetNode).IsCurrent)
                    {
                        newNode.NodeFont = new Font(treeViewList.Font, FontStyle.Bold);
                        curFlag = true;
                    }
                }
                switch (item.NodeType)
                {
                    case EnumNoteType.MEET_TYPE:
                        break;
                    case EnumNoteType.PAGE_TYPE:
                        // Pages use image 1. Meetings keep the tree's default image 0.
                        newNode.ImageIndex = 1;
                        newNode.SelectedImageIndex = 1;
                        break;
                }

                chirds.Add(newNode);
                AddNodeToTreeView(newNode.Nodes, item, ref curFlag);
            }
        }


        //更新会议树列表的指定节点用于控制列表显示
        public void UpdateTreeNode()
        {

            // Rebuilds the whole tree. BeginUpdate and EndUpdate keep the clear and refill from
            // repainting node by node.
            bool curFlag = false;
            treeViewList.BeginUpdate();
            treeViewList.Nodes.Clear();
            AddNodeToTreeView(treeViewList.Nodes, m_RootNodeSingle, ref curFlag);
            treeViewList.EndUpdate();
            treeViewList.ExpandAll();
            // If no current meeting is in the tree (there is none, or it is hidden by the lock),
            // CurMeet is cleared. The first top-level node then becomes current, but only when it
            // is a meeting, and it is made bold by hand because it was added before it was
            // current.
            if (!curFlag)
            {
                m_RootNodeSingle.CurMeet = null;
                if (treeViewList.Nodes.Count > 0)
                {
                    IBaseNode flagNode = FindBaseNode(treeViewList.Nodes[0]);
                    if (flagNode == null) return;
                    if (flagNode.NodeType != EnumNoteType.MEET_TYPE) return;
                    m_RootNodeSingle.CurMeet = flagNode as MeetNode;
                    treeViewList.Nodes[0].NodeFont = new Font(treeViewList.Font, FontStyle.Bold);
                }

            }
        }

        //锁定会议功能
        private void toolStripBtnShowLock_Click(object sender, EventArgs e)
        {
            // Switches the root lock and its image. The rebuild then hides or shows the locked
            // meetings and their pages.
            if (RootNode.IsLock)
            {
                RootNode.IsLock = false;
                this.toolStripBtnShowLock.Image = Resources.解锁;
            }
            else
            {
                RootNode.IsLock = true;
                this.toolStripBtnShowLock.Image = Resources.锁定;
            }
            UpdateTreeNode();
        }

        private void treeViewList_MouseClick(object sender, MouseEventArgs e)
        {
            // Only right clicks open menus. Delete and copy are shown for project users and hidden
            // for admin and command users. Any other login type keeps the visibility left from the
            // last click.
            if (e.Button == MouseButtons.Right)
            {
                switch (m_RootNode.LoginType)
                {
                    case ELoginType.PROJECT_USER_LOGIN:
                        this.pageContextDelete.Visible = true;
                        this.CopyToolStripMenuItem.Visible = true;
                        this.ContextDeleteMeet.Visible = true;
                        break;
                    case ELoginType.ADMIN_USER_LOGIN:
                        this.pageContextDelete.Visible = false;
                        this.CopyToolStripMenuItem.Visible = false;
                        this.ContextDeleteMeet.Visible = false;
                        break;
                    case ELoginType.COMMAND_USER_LOGIN:
                        this.pageContextDelete.Visible = false;
                        this.CopyToolStripMenuItem.Visible = false;
                        this.ContextDeleteMeet.Visible = false;
                        break;
                }


                // Uses the cursor position in tree coordinates to find the node under the mouse
                // and select it, so the menu handlers act on that node. On an empty area the node
                // is null and no menu opens.
                Point positon = this.treeViewList.PointToClient(Cursor.Position);
                TreeNode node = treeViewList.HitTest(positon.X, positon.Y).Node;
                treeViewList.SelectedNode = node;

                IBaseNode bNode = FindBaseNode(node);
                if (bNode == null) return;

                switch (bNode.NodeType)
                {
                    case EnumNoteType.MEET_TYPE:
                        {
                            // 设置右键菜单
                            this.MeetContexMenu.Show(treeViewList, positon);

                            break;

                        }
                    case EnumNoteType.PAGE_TYPE:
                        {
                            // 设置右键菜单
                            this.pageContextOption.Visible = true;
                            // The separator before Copy is always hidden here. Imported-document
                            // pages also lose Copy and page options, because those are only shown
                            // for other page types.
                            this.toolStripSeparator4.Visible = false;
                            if ((bNode as BDigForm).PageType == EPageType.WORDPDF_PAGE)
                            {
                                this.toolStripSeparator4.Visible = false;
                                this.CopyToolStripMenuItem.Visible = false;
                                this.pageContextOption.Visible = false;
                            }
                            this.PageContextMenu.Show(treeViewList, positon);
                            break;
                        }
                    default: break;
                }
                return;
            }
        }

        private void ContextMeetAdd_Click(object sender, EventArgs e)
        {
            // Opens the meeting dialog with no meeting. A returned node is added to the root, the
            // tree is rebuilt and its pages get the new meeting details.
            MeetInfoFrm newMeetInfoFrm = new MeetInfoFrm(this.BMainFrm, null, false);
            DialogResult dlgResult = newMeetInfoFrm.ShowDialog(this);
            if (dlgResult == DialogResult.OK)
            {
                if (newMeetInfoFrm.CurNode != null)
                {
                    m_RootNodeSingle.ListNodeAdd(newMeetInfoFrm.CurNode);
                    UpdateTreeNode();
                    UpdateMeetingInfo(newMeetInfoFrm);
                }
            }
        }

        private void ContextMeetDelete_Click(object sender, EventArgs e)
        {
            Trace.WriteLine(treeViewList.SelectedNode.Text);
        }

        /// <summary>
        /// Meeting and page titles saved by Copy_ToolStripMenuItem_Click.
        /// Past_ToolStripMenuItem_Click and updatadb read them. pagename stays null until the first
        /// copy.
        /// </summary>
        private string meetname;
        private string pagename;

        //选择模板创建会议
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // With no template files, a blank meeting is created straight away. Otherwise the user
            // chooses between an empty template and a template file.
            List<FileInfo> fileList = Utility.getDigTemplateFileList();

            if (fileList.Count == 0)
            {
                createNewMeet();
            }
            else
            {

                TemplateFrm fr = new TemplateFrm(fileList);


                if (fr.ShowDialog() == DialogResult.OK)
                {
                    if (fr.IsEmptyTemplate)
                    {
                        createNewMeet();
                    }
                    else if (!string.IsNullOrEmpty(fr.TemplateFilePath))
                    {
                        // Opens the template through the main frame. Then, for each top-level
                        // node, it shows the meeting dialog for that meeting with true as the
                        // third argument. The loop returns at the first node that does not map to
                        // a model node.
                        m_RootNodeSingle.MainFrm.OpenDig(fr.TemplateFilePath);
                        foreach (TreeNode item in treeViewList.Nodes)
                        {
                            IBaseNode bNode = FindBaseNode(item);
                            if (bNode == null) return;

                            switch (bNode.NodeType)
                            {
                                case EnumNoteType.MEET_TYPE:
                                    {
                                        MeetInfoFrm newMeetInfoFrm = new MeetInfoFrm(this.BMainFrm, bNode as MeetNode, true);
                                        var s = newMeetInfoFrm.ShowDialog(this);
                                        if (s == DialogResult.OK)
                                        {
                                            // The tree is rebuilt and reselected only for an
                                            // existing meeting. The page texts are refreshed
                                            // whenever the dialog returns OK.
                                            if (newMeetInfoFrm.CurNode != null && !newMeetInfoFrm.FlagNewMeet)
                                            {
                                                UpdateTreeNode();
                                                MineSelectNode = newMeetInfoFrm.CurNode;
                                            }
                                            UpdateMeetingInfo(newMeetInfoFrm);
                                        }
                                        break;
                                    }
                                default: break;
                            }
                        }
                    }
                }

            }

        }

        //创建新会议
        private void createNewMeet()
        {
            MeetInfoFrm newMeetInfoFrm = new MeetInfoFrm(this.BMainFrm, null, false);


            DialogResult dlgResult = newMeetInfoFrm.ShowDialog(this);
            if (dlgResult == DialogResult.OK)
            {
                if (newMeetInfoFrm.CurNode != null)
                {
                    // Only a meeting the dialog marks as new is added. It also gets a default user
                    // list, and the tree is rebuilt so the new meeting can be found and selected.
                    if (newMeetInfoFrm.FlagNewMeet)
                    {
                        m_RootNodeSingle.ListNodeAdd(newMeetInfoFrm.CurNode);
                        m_RootNodeSingle.SetUserlist(OperUserInfo.createDefaultUser());
                        UpdateTreeNode();
                        MineSelectNode = newMeetInfoFrm.CurNode;
                        //当有会议时才激活保存模板菜单
                        if (m_RootNodeSingle.CurMeet != null)
                        {
                            BMainFrm.enablebtn(true);
                        }
                    }
                }
                UpdateMeetingInfo(newMeetInfoFrm);
            }
        }
        //双击
        private void treeViewList_DoubleClick(object sender, EventArgs e)
        {
            // A double click works the same as the Show Page menu item, so it only shows pages of
            // the current meeting.
            pageContextShow_Click(sender, e);
        }

        //更新会议信息
        private void UpdateMeetingInfo(MeetInfoFrm mFrm)
        {
            if (mFrm.CurNode != null)
            {
                // Only pages of the meeting just edited are updated. Index 0 receives the title,
                // 1 the time range, and 2 the memo.
                foreach (IBaseNode digItem in mFrm.CurNode.ListNodes)
                {
                    if (digItem is BDigForm)
                    {
                        BDigForm digFrm = digItem as BDigForm;

                        // Skips page forms that are closed or closing, because they can no longer
                        // take updates.
                        if (!digFrm.IsDisposed && !digFrm.Disposing)
                        {
                            digFrm.OnUpdatDynamicMeetingInfo(0, mFrm.CurNode.TitleName);
                            // The time range is the start and end times, each in brackets as
                            // year-month-day hour:minute, joined by a hyphen.
                            digFrm.OnUpdatDynamicMeetingInfo(1, mFrm.CurNode.MeetStartTime.ToString("【yyyy-MM-dd HH:mm】") + "-" + mFrm.CurNode.MeetEndTime.ToString("【yyyy-MM-dd HH:mm】"));
                            digFrm.OnUpdatDynamicMeetingInfo(2, mFrm.CurNode.MeetMemo);
                        }
                    }
                }
            }
        }

        //选择右键菜单指定会议刷新
        private void ContextMeetInfo_Click(object sender, EventArgs e)
        {
            IBaseNode bNode = FindBaseNode(treeViewList.SelectedNode);
            if (bNode == null) return;

            // Resets a shared static flag before the dialog opens; nothing here reads it back.
            ProjectInfoSetFrm.vc.TAG = "Unchecked";

            switch (bNode.NodeType)
            {
                case EnumNoteType.MEET_TYPE:
                    {

                        // Edits the selected meeting in place, with false as the third argument.
                        // After OK, the tree is rebuilt and the same meeting is selected again,
                        // and its pages get the new title, time range and memo.
                        MeetInfoFrm newMeetInfoFrm = new MeetInfoFrm(this.BMainFrm, bNode as MeetNode, false);
                        var s = newMeetInfoFrm.ShowDialog(this);
                        if (s == DialogResult.OK)
                        {
                            if (newMeetInfoFrm.CurNode != null && !newMeetInfoFrm.FlagNewMeet)
                            {
                                UpdateTreeNode();
                                MineSelectNode = newMeetInfoFrm.CurNode;
                            }
                            UpdateMeetingInfo(newMeetInfoFrm);
                        }
                        break;
                    }
                default: break;
            }

            //主菜单保存模板
            code_sl_toolStrip_saveDig_Click();

        }
        /// <summary>
        /// Callback set from outside to save a template. ContextMeetInfo_Click invokes it without a
        /// null check.
        /// </summary>
        public Action code_sl_toolStrip_saveDig_Click;

        //设置为当前会议
        private void contextSetCurrent_Click(object sender, EventArgs e)
        {
            // The check is made on the current meeting, not on the selected one. Any connected
            // device blocks switching to another meeting.
            if (m_RootNodeSingle.CurMeet.ExistConnecton())
            {
                //当有一台设备连接时不允许更改会议信息
                MessageBox.Show(LanguageHelper.get("solution_explorer_meeting_not_allow_change"));
                return;
            }


            IBaseNode bNode = FindBaseNode(treeViewList.SelectedNode);
            if (bNode == null) return;

            if (bNode.NodeType != EnumNoteType.MEET_TYPE) return;

            // Hides every page of the outgoing meeting before the switch. The rebuild then makes
            // the new current meeting bold.
            foreach (IBaseNode item in m_RootNodeSingle.CurMeet.ListNodes)
            {
                (item as BDigForm).Hide();
            }
            m_RootNodeSingle.CurMeet = bNode as MeetNode;

            UpdateTreeNode();
        }

        //删除页面
        private void pageContextDelete_Click(object sender, EventArgs e)
        {
            // As with the other changes, deleting is refused while the current meeting has a
            // connection. The selected page's own form then carries out the delete.
            if (m_RootNodeSingle.CurMeet.ExistConnecton())
            {
                //当有一台设备连接时不允许更改会议信息
                MessageBox.Show(LanguageHelper.get("solution_explorer_meeting_not_allow_delete"));
                return;
            }

            IBaseNode bNode = FindBaseNode(treeViewList.SelectedNode);
            if (bNode == null) return;

            if (bNode.NodeType != EnumNoteType.PAGE_TYPE) return;

            (bNode as BDigForm).OnDeletePage(sender, e);
        }

        //页面属性
        private void pageContextOption_Click(object sender, EventArgs e)
        {
            IBaseNode bNode = FindBaseNode(treeViewList.SelectedNode);
            if (bNode == null) return;

            if (bNode.NodeType != EnumNoteType.PAGE_TYPE) return;

            (bNode as BDigForm).OnPageOption(sender, e);
        }

        //新建页面
        private void ContextNewPage_Click(object sender, EventArgs e)
        {
            IBaseNode bNode = FindBaseNode(treeViewList.SelectedNode);
            if (bNode == null) return;

            if (bNode.NodeType != EnumNoteType.MEET_TYPE) return;

            // Creates a scene page under the selected meeting. The import handler below passes the
            // document page type instead.
            m_BMainFrm.CreateNewDigFrm(bNode as MeetNode, EPageType.SCENE_PAGE);
        }

        //导入文档
        private void ContextLoadPdf_Click(object sender, EventArgs e)
        {
            IBaseNode bNode = FindBaseNode(treeViewList.SelectedNode);
            if (bNode == null) return;

            if (bNode.NodeType != EnumNoteType.MEET_TYPE) return;

            m_BMainFrm.CreateNewDigFrm(bNode as MeetNode, EPageType.WORDPDF_PAGE);

        }

        //删除会议
        private void ContextDeleteMeet_Click(object sender, EventArgs e)
        {
            // Checks connections on the current meeting, as in the other handlers.
            if (m_RootNodeSingle.CurMeet.ExistConnecton())
            {
                //当有一台设备连接时不允许更改会议信息
                MessageBox.Show(LanguageHelper.get("solution_explorer_meeting_not_allow_delete"));
                return;
            }

            IBaseNode bNode = FindBaseNode(treeViewList.SelectedNode);
            if (bNode == null) return;

            if (bNode.NodeType != EnumNoteType.MEET_TYPE) return;
            string msg = string.Format(LanguageHelper.get("solution_explorer_current_meet"), bNode.TitleName);
            string caption = LanguageHelper.get("solution_explorer_confirm_delete");
            if (MessageBox.Show(msg, caption, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Closes each page's docked window before the meeting is removed from the model,
                // then rebuilds the tree. When the current meeting was removed, the rebuild picks
                // the first meeting as the new current one.
                foreach (IBaseNode digItem in bNode.ListNodes)
                {
                    (digItem as BDigForm).DockHandler.Close();
                }
                m_RootNode.ListNodes.Remove(bNode);
                UpdateTreeNode();
            }
            // This runs whether or not the user confirmed. When no meetings remain, the main
            // frame's buttons are disabled.
            if (m_RootNode.ListNodes.Count == 0)
            {
                BMainFrm.enablebtn(false);
            }
        }

        //显示页面
        private void pageContextShow_Click(object sender, EventArgs e)
        {
            IBaseNode bNode = FindBaseNode(treeViewList.SelectedNode);
            if (bNode == null) return;

            if (bNode.NodeType != EnumNoteType.PAGE_TYPE) return;

            BDigForm cFrm = bNode as BDigForm;
            // Only pages of the current meeting can be shown. The check compares the parent's
            // title with the current meeting's title, and any other page gets a warning instead.
            if (cFrm.NodeParent.TitleName != m_RootNodeSingle.CurMeet.TitleName)
            {
                MessageBox.Show(LanguageHelper.get("solution_explorer_set_as_current_meet"), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Brings the page forward and then has it repaint and recompute its size.
            cFrm.Activate();
            cFrm.OnPaint();
            cFrm.OnRefreshSize();
        }

        //锁定会议
        private void ContextLockUnLockMeet_Click(object sender, EventArgs e)
        {
            IBaseNode bNode = FindBaseNode(treeViewList.SelectedNode);
            if (bNode == null) return;

            if (bNode.NodeType != EnumNoteType.MEET_TYPE) return;

            // Switches the lock on this meeting only. The rebuild underlines it, or hides it if
            // the root is also locked.
            if (bNode.IsLock)
            {
                bNode.IsLock = false;
            }
            else
            {
                bNode.IsLock = true;
            }
            UpdateTreeNode();
        }

        //修改标题
        private void pageContextEditTitle_Click(object sender, EventArgs e)
        {
            IBaseNode bNode = FindBaseNode(treeViewList.SelectedNode);
            if (bNode == null) return;

            if (bNode.NodeType != EnumNoteType.PAGE_TYPE) return;

            (bNode as BDigForm).ToolStripEditTitle_Click(sender, e);

        }

        //复制发送效果
        private void Copy_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IBaseNode bNode = FindBaseNode(treeViewList.SelectedNode);
            if (bNode == null) return;

            if (bNode.NodeType != EnumNoteType.PAGE_TYPE) return;
            // Saves the page title and its parent meeting's text for a later paste, passes them to
            // OnCopyMeetPage, and enables Paste.
            meetname = treeViewList.SelectedNode.Parent.Text;
            pagename = treeViewList.SelectedNode.Text;
            Showinfo._showinf.OnCopyMeetPage(meetname, pagename);
            PastToolStripMenuItem.Enabled = true;

        }

        //将复制的发送效果粘帖到选中的会议文件夹内
        private void Past_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Paste does nothing until a page has been copied and the selection is a meeting.
            if (pagename == null) return;
            IBaseNode bNode = FindBaseNode(treeViewList.SelectedNode);
            if (bNode == null) return;

            if (bNode.NodeType != EnumNoteType.MEET_TYPE) return;

            string strPast = pagename;
            int i = 1;
            // Builds a title that no sibling page uses yet. Pasting "A" into a meeting that
            // already has "A" gives the paste prefix + "A". If that title is also taken, the next
            // attempt is prefix + "(2)A", then prefix + "(3)A", and so on.
            while (bNode.ListNodeFindChirdByName(strPast) != null)
            {
                if (i == 1)
                {
                    strPast = LanguageHelper.get("solution_explorer_past_file") + pagename;
                }
                else
                {
                    strPast = LanguageHelper.get("solution_explorer_past_file") + "(" + i.ToString() + ")" + pagename;
                }
                i++;
            }

            // Creates the page through the main frame overload that takes a title.
            m_BMainFrm.CreateNewDigFrm(bNode as MeetNode, strPast);

        }

        private void updatadb()
        {



            DigSqlite sqlite = new DigSqlite();
            // The database file is named after the copied meeting and is found in the database
            // folder under the application's start-up directory.
            sqlite.Filename = Application.StartupPath + "\\database\\" + meetname + ".db";
            string sql = string.Empty;
            DataTable dt = new DataTable();

            // Single quotes in the page title are doubled so they stay inside the SQL string
            // literal. A null title matches an empty title.
            sql = "select * from TB_PAGE where title='" + (pagename ?? string.Empty).Replace("'", "''") + "'";
            dt = ACTION_DB(sqlite, sql, "select");
            Insert_tb(sqlite, "", dt);

        }
        /// <summary>
        /// For "select" it returns the query result. For "insert" it runs the statement and returns
        /// an empty table, and for any other action it does nothing and returns an empty table.
        /// </summary>
        private DataTable ACTION_DB(DigSqlite sqlite, String sql, String action)
        {
            DataTable dt = new DataTable();
            if (action == "select")
            {
                dt = sqlite.GetDataTable(sql);

            }
            if (action == "insert")
            {
                sqlite.ExecuteSql(sql);
            }
            return dt;
        }

        private void Insert_tb(DigSqlite sqlite, string sql, DataTable dt)
        {
        }

    }
}
