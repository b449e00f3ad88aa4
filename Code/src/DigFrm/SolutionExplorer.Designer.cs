namespace Code.DigFrm
{
    partial class SolutionExplorer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolutionExplorer));
            this.panel1 = new System.Windows.Forms.Panel();
            this.treeViewList = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripBtnShowLock = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnAddMeetNode = new System.Windows.Forms.ToolStripButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.MeetContexMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextSetCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextNewPage = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextLoadPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextLockUnLockMeet = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextDeleteMeet = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMeetInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.PastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PageContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pageContextShow = new System.Windows.Forms.ToolStripMenuItem();
            this.pageContextEditTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.pageContextDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.pageContextOption = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.MeetContexMenu.SuspendLayout();
            this.PageContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel1.Controls.Add(this.treeViewList);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(206, 414);
            this.panel1.TabIndex = 0;
            // 
            // treeViewList
            // 
            this.treeViewList.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeViewList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewList.Font = new System.Drawing.Font("Arial", 15.75F);
            this.treeViewList.FullRowSelect = true;
            this.treeViewList.HideSelection = false;
            this.treeViewList.ImageIndex = 0;
            this.treeViewList.ImageList = this.imageList1;
            this.treeViewList.Location = new System.Drawing.Point(0, 27);
            this.treeViewList.Name = "treeViewList";
            this.treeViewList.SelectedImageIndex = 0;
            this.treeViewList.Size = new System.Drawing.Size(206, 292);
            this.treeViewList.TabIndex = 1;
            this.treeViewList.DoubleClick += new System.EventHandler(this.treeViewList_DoubleClick);
            this.treeViewList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewList_MouseClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "会议标识.png");
            this.imageList1.Images.SetKeyName(1, "PRISANIX SYSTEM0.ico");
            this.imageList1.Images.SetKeyName(2, "48x48.png");
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtnShowLock,
            this.toolStripButton3,
            this.toolStripBtnAddMeetNode});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(206, 27);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripBtnShowLock
            // 
            this.toolStripBtnShowLock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnShowLock.Image = global::Code.Properties.Resources.锁定;
            this.toolStripBtnShowLock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnShowLock.Name = "toolStripBtnShowLock";
            this.toolStripBtnShowLock.Size = new System.Drawing.Size(29, 24);
            this.toolStripBtnShowLock.Text = "锁定会议";
            this.toolStripBtnShowLock.Click += new System.EventHandler(this.toolStripBtnShowLock_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripBtnAddMeetNode
            // 
            this.toolStripBtnAddMeetNode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnAddMeetNode.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnAddMeetNode.Image")));
            this.toolStripBtnAddMeetNode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnAddMeetNode.Name = "toolStripBtnAddMeetNode";
            this.toolStripBtnAddMeetNode.Size = new System.Drawing.Size(29, 24);
            this.toolStripBtnAddMeetNode.Text = "新建会议";
            this.toolStripBtnAddMeetNode.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 319);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(206, 95);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "会议控制";
            // 
            // MeetContexMenu
            // 
            this.MeetContexMenu.BackColor = System.Drawing.SystemColors.Control;
            this.MeetContexMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MeetContexMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextSetCurrent,
            this.toolStripSeparator3,
            this.ContextNewPage,
            this.ContextLoadPdf,
            this.toolStripSeparator1,
            this.ContextLockUnLockMeet,
            this.ContextDeleteMeet,
            this.ContextMeetInfo,
            this.toolStripSeparator5,
            this.PastToolStripMenuItem});
            this.MeetContexMenu.Name = "MeetContexMenu";
            this.MeetContexMenu.Size = new System.Drawing.Size(145, 190);
            // 
            // contextSetCurrent
            // 
            this.contextSetCurrent.Name = "contextSetCurrent";
            this.contextSetCurrent.Size = new System.Drawing.Size(144, 24);
            this.contextSetCurrent.Text = "设为当前";
            this.contextSetCurrent.Click += new System.EventHandler(this.contextSetCurrent_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(141, 6);
            // 
            // ContextNewPage
            // 
            this.ContextNewPage.Name = "ContextNewPage";
            this.ContextNewPage.Size = new System.Drawing.Size(144, 24);
            this.ContextNewPage.Text = "新建页面";
            this.ContextNewPage.Click += new System.EventHandler(this.ContextNewPage_Click);
            // 
            // ContextLoadPdf
            // 
            this.ContextLoadPdf.Name = "ContextLoadPdf";
            this.ContextLoadPdf.Size = new System.Drawing.Size(144, 24);
            this.ContextLoadPdf.Text = "导入文档";
            this.ContextLoadPdf.Click += new System.EventHandler(this.ContextLoadPdf_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(141, 6);
            // 
            // ContextLockUnLockMeet
            // 
            this.ContextLockUnLockMeet.Name = "ContextLockUnLockMeet";
            this.ContextLockUnLockMeet.Size = new System.Drawing.Size(144, 24);
            this.ContextLockUnLockMeet.Text = "锁定/解锁";
            this.ContextLockUnLockMeet.Click += new System.EventHandler(this.ContextLockUnLockMeet_Click);
            // 
            // ContextDeleteMeet
            // 
            this.ContextDeleteMeet.Name = "ContextDeleteMeet";
            this.ContextDeleteMeet.Size = new System.Drawing.Size(144, 24);
            this.ContextDeleteMeet.Text = "删除会议";
            this.ContextDeleteMeet.Click += new System.EventHandler(this.ContextDeleteMeet_Click);
            // 
            // ContextMeetInfo
            // 
            this.ContextMeetInfo.Name = "ContextMeetInfo";
            this.ContextMeetInfo.Size = new System.Drawing.Size(144, 24);
            this.ContextMeetInfo.Text = "会议属性";
            this.ContextMeetInfo.Click += new System.EventHandler(this.ContextMeetInfo_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(141, 6);
            // 
            // PastToolStripMenuItem
            // 
            this.PastToolStripMenuItem.Enabled = false;
            this.PastToolStripMenuItem.Name = "PastToolStripMenuItem";
            this.PastToolStripMenuItem.Size = new System.Drawing.Size(144, 24);
            this.PastToolStripMenuItem.Text = "粘贴";
            this.PastToolStripMenuItem.Click += new System.EventHandler(this.Past_ToolStripMenuItem_Click);
            // 
            // PageContextMenu
            // 
            this.PageContextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.PageContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pageContextShow,
            this.pageContextEditTitle,
            this.toolStripSeparator2,
            this.pageContextDelete,
            this.pageContextOption,
            this.toolStripSeparator4,
            this.CopyToolStripMenuItem});
            this.PageContextMenu.Name = "PageContextMenu";
            this.PageContextMenu.Size = new System.Drawing.Size(139, 136);
            // 
            // pageContextShow
            // 
            this.pageContextShow.Name = "pageContextShow";
            this.pageContextShow.Size = new System.Drawing.Size(138, 24);
            this.pageContextShow.Text = "显示页面";
            this.pageContextShow.Click += new System.EventHandler(this.pageContextShow_Click);
            // 
            // pageContextEditTitle
            // 
            this.pageContextEditTitle.Name = "pageContextEditTitle";
            this.pageContextEditTitle.Size = new System.Drawing.Size(138, 24);
            this.pageContextEditTitle.Text = "修改标题";
            this.pageContextEditTitle.Click += new System.EventHandler(this.pageContextEditTitle_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(135, 6);
            // 
            // pageContextDelete
            // 
            this.pageContextDelete.Name = "pageContextDelete";
            this.pageContextDelete.Size = new System.Drawing.Size(138, 24);
            this.pageContextDelete.Text = "删除页面";
            this.pageContextDelete.Click += new System.EventHandler(this.pageContextDelete_Click);
            // 
            // pageContextOption
            // 
            this.pageContextOption.Name = "pageContextOption";
            this.pageContextOption.Size = new System.Drawing.Size(138, 24);
            this.pageContextOption.Text = "页面属性";
            this.pageContextOption.Click += new System.EventHandler(this.pageContextOption_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(135, 6);
            // 
            // CopyToolStripMenuItem
            // 
            this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
            this.CopyToolStripMenuItem.Size = new System.Drawing.Size(138, 24);
            this.CopyToolStripMenuItem.Text = "复制";
            this.CopyToolStripMenuItem.Click += new System.EventHandler(this.Copy_ToolStripMenuItem_Click);
            // 
            // SolutionExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(206, 414);
            this.Controls.Add(this.panel1);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.HideOnClose = true;
            this.MinimizeBox = false;
            this.Name = "SolutionExplorer";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
            this.TabText = "会议管理";
            this.Text = "";
            this.Load += new System.EventHandler(this.SolutionExplorer_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.MeetContexMenu.ResumeLayout(false);
            this.PageContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TreeView treeViewList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripBtnShowLock;
        private System.Windows.Forms.ToolStripSeparator toolStripButton3;
        private System.Windows.Forms.ContextMenuStrip MeetContexMenu;
        private System.Windows.Forms.ToolStripMenuItem ContextNewPage;
        private System.Windows.Forms.ToolStripMenuItem ContextLoadPdf;
        private System.Windows.Forms.ContextMenuStrip PageContextMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ContextDeleteMeet;
        private System.Windows.Forms.ToolStripMenuItem ContextMeetInfo;
        private System.Windows.Forms.ToolStripMenuItem contextSetCurrent;
        private System.Windows.Forms.ToolStripMenuItem pageContextEditTitle;
        private System.Windows.Forms.ToolStripMenuItem pageContextShow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem pageContextDelete;
        private System.Windows.Forms.ToolStripMenuItem pageContextOption;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem ContextLockUnLockMeet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem CopyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem PastToolStripMenuItem;
        public System.Windows.Forms.ToolStripButton toolStripBtnAddMeetNode;
    }
}
