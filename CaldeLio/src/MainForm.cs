/*
 * The main window builds its menus and toolbar in code and sends edit, tool and layout commands to
 * the canvas of the active scene page. It also implements the BMainFrm hooks that other code
 * calls: title, page creation, login icon, status messages, tea requests and projection. A menu
 * item created with an icon gets a twin toolbar button kept in its Tag, so enablebtn,
 * SetProjectionButtons and OnChageMainUIOfLoginType update both through Tag. The `projection`
 * field is the only projection state: it is non-null while a window is open on the second screen.
 * Hooks that can arrive off the UI thread re-post themselves with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using Code.DigFrm;
using DrawTools;
using WeifenLuo.WinFormsUI.Docking;
using CaldeLio.Properties;

namespace CaldeLio
{
    /// <summary>
    /// 主界面：左侧停靠会议管理树，页面作为文档停靠在 DockPanel 中（MDI）
    /// </summary>
    public partial class MainForm : Code.BMainFrm
    {
        /// <summary>
        /// 命令行给出的 .dig 工程文件，启动后打开
        /// </summary>
        public static string filePath;

        private DockPanel dockPanel;
        private MenuStrip menuStrip;
        private ToolStrip toolStrip;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabelMsg;
        private ToolStripMenuItem menuMeeting;
        private ToolStripMenuItem menuSaveTemplate;
        private ToolStripMenuItem menuSetProjectWindow;
        private ToolStripMenuItem menuSignList;
        private ToolStripMenuItem menuProjectionOn;
        private ToolStripMenuItem menuProjectionOff;
        private ToolStripMenuItem menuLogin;
        //茶水申请窗口
        private ShortMsgForm shortMsgForm;
        //第二屏上的投影窗口，未投影时为 null
        private FrmProjection projection;
        //单元功能注册窗口（非模态，接收单元回复）
        private UnitRegistrationUpgrade unitRegistrationUpgrade;

        public MainForm()
        {
            // Must run first: it creates menuSaveTemplate, menuProjectionOn/Off, menuLogin and
            // their toolbar buttons, which the next calls dereference through Tag.
            InitializeComponent();
            OnChangeMainTitleText();
            // No project is open yet, so saving a template is disabled until a project with
            // meetings is opened.
            enablebtn(false);
            // projection is still null here, so "projection on" starts enabled and "projection
            // off" disabled.
            SetProjectionButtons();
            //会议管理修改会议属性后保存工程
            this.m_solutionExplorer.code_sl_toolStrip_saveDig_Click = SaveDig;
            this.m_solutionExplorer.Show(this.dockPanel, DockState.DockLeft);
            MdiDocumentArea.Attach(this, this.dockPanel);
            //页面图像大小等显示在状态栏
            Showinfo._showinf.SetMainStatusBarLabel += SetStatusBarLabel;
            // The shared Showinfo._showinf event would otherwise keep a delegate pointing at this
            // form after it is disposed.
            this.Disposed += (s, e) => Showinfo._showinf.SetMainStatusBarLabel -= SetStatusBarLabel;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The command-line project is opened in Load, after the constructor has built the dock
            // panel that pages are docked into. Without a path the window starts empty.
            if (!string.IsNullOrEmpty(filePath))
            {
                OpenDig(filePath);
            }
        }

        #region 界面
        /// <summary>
        /// The toolbar follows menu order, and a separator is added after each group's buttons.
        /// Items without an image, such as Excel import/export and the arc variants, appear only in
        /// the menus. OnChageMainUIOfLoginType is called only after menuLogin and its button exist.
        /// The dock panel is added to Controls before the bars, so in WinForms' reverse docking
        /// order the status, tool and menu strips claim their edges first and the Fill panel takes
        /// what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabelMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this.SuspendLayout();

            // 文件
            ToolStripMenuItem menuFile = AddMenu("main_form_menu_file");
            AddItem(menuFile, "main_form_new", Resources.MenuFileNewIcon, NewDig_Click);
            AddItem(menuFile, "main_form_open", Resources.MenuFileOpenIcon, OpenDig_Click);
            AddItem(menuFile, "main_form_save", Resources.MenuFileSaveIcon, SaveDig_Click);
            this.menuSaveTemplate = AddItem(menuFile, "main_form_save_template", Resources.MenuFileNewIcon0, (s, e) => SaveTemplate());
            //当前页面的代表信息：从 Excel 导入、导出到 Excel
            AddItem(menuFile, "main_form_import_excel", null, (s, e) => ActiveDoc?.OnImportExcel());
            AddItem(menuFile, "main_form_export_excel", null, (s, e) => ActiveDoc?.OnExportExcel());
            menuFile.DropDownItems.Add(new ToolStripSeparator());
            AddItem(menuFile, "main_form_exit", null, (s, e) => Close());
            this.toolStrip.Items.Add(new ToolStripSeparator());
            // 编辑
            ToolStripMenuItem menuEdit = AddMenu("main_form_menu_edit");
            AddItem(menuEdit, "main_form_undo", Resources.MenuEditUndoIcon, Undo_Click);
            AddItem(menuEdit, "main_form_redo", Resources.MenuEditRedoIcon, Redo_Click);
            AddItem(menuEdit, "main_form_find", Resources.find, Find_Click);
            AddItem(menuEdit, "main_form_copy", null, Copy_Click);
            AddItem(menuEdit, "main_form_paste", null, Paste_Click);
            AddItem(menuEdit, "main_form_delete", null, Delete_Click);
            AddItem(menuEdit, "main_form_select_all", null, SelectAll_Click);
            this.toolStrip.Items.Add(new ToolStripSeparator());
            // 视图
            ToolStripMenuItem menuView = AddMenu("main_form_menu_view");
            AddItem(menuView, "main_form_zoom_in", Resources.MenuViewZoomInIcon, ZoomIn_Click);
            AddItem(menuView, "main_form_zoom_out", Resources.MenuViewZoomOutIcon, ZoomOut_Click);
            AddItem(menuView, "main_form_zoom_selection", Resources.MenuViewZoomToSelectionIcon, ZoomToSelection_Click);
            menuView.DropDownItems.Add(new ToolStripMenuItem(LanguageHelper.get("main_form_meeting_explorer"), null,
                (s, e) => this.m_solutionExplorer.Show(this.dockPanel)));
            this.toolStrip.Items.Add(new ToolStripSeparator());
            // 工具
            ToolStripMenuItem menuTool = AddMenu("main_form_menu_tool");
            AddItem(menuTool, "main_form_tool_pointer", Resources.MoveSelectionToolIcon, ToolPointer_Click);
            AddItem(menuTool, "main_form_tool_pencil", Resources.PencilToolIcon, ToolPencil_Click);
            AddItem(menuTool, "main_form_tool_text", Resources.TextToolIcon, ToolText_Click);
            AddItem(menuTool, "main_form_tool_zoom", Resources.ZoomToolIcon, ToolZoom_Click);
            AddToolItem(menuTool, "main_form_tool_text_dynamic", DrawArea.DrawToolType.TextDynamic);
            AddToolItem(menuTool, "main_form_tool_title", DrawArea.DrawToolType.Title);
            AddToolItem(menuTool, "main_form_tool_beep", DrawArea.DrawToolType.BeepBtn);
            AddToolItem(menuTool, "main_form_tool_volume", DrawArea.DrawToolType.Volume);
            AddToolItem(menuTool, "main_form_tool_template", DrawArea.DrawToolType.Template);
            AddToolItem(menuTool, "main_form_tool_unit_eclipse", DrawArea.DrawToolType.Ellipse);
            AddToolItem(menuTool, "main_form_tool_unit_matrix", DrawArea.DrawToolType.Line);
            this.toolStrip.Items.Add(new ToolStripSeparator());
            // 布局：对齐与间距
            ToolStripMenuItem menuLayout = AddMenu("main_form_menu_layout");
            AddItem(menuLayout, "main_form_align_center", Resources.center, AlignCenter_Click);
            AddItem(menuLayout, "main_form_align_middle", Resources.center_2, AlignMiddle_Click);
            AddItem(menuLayout, "main_form_arc_row", Resources.bottom, ArcRow_Click);
            AddItem(menuLayout, "main_form_arc_column", Resources.right, ArcColumn_Click);
            AddItem(menuLayout, "main_form_arc_row_down", null, (s, e) => ActiveDoc?.OnArcTool(2));
            AddItem(menuLayout, "main_form_arc_column_right", null, (s, e) => ActiveDoc?.OnArcTool(4));
            AddItem(menuLayout, "main_form_arc_add", null, (s, e) => ActiveDoc?.OnArcAddTool());
            AddItem(menuLayout, "main_form_arc_reduce", null, (s, e) => ActiveDoc?.OnArcReduceTool());
            menuLayout.DropDownItems.Add(new ToolStripSeparator());
            AddItem(menuLayout, "main_form_hspace_equal", Resources.hequal, HSpaceEqual_Click);
            AddItem(menuLayout, "main_form_hspace_increase", Resources.hinvrease, HSpaceIncrease_Click);
            AddItem(menuLayout, "main_form_hspace_decrease", Resources.hreduce, HSpaceDecrease_Click);
            AddItem(menuLayout, "main_form_same_size", Resources.hremove, SameSize_Click);
            AddItem(menuLayout, "main_form_vspace_equal", Resources.vequal, VSpaceEqual_Click);
            AddItem(menuLayout, "main_form_vspace_increase", Resources.vincrease, VSpaceIncrease_Click);
            AddItem(menuLayout, "main_form_vspace_decrease", Resources.vreduce, VSpaceDecrease_Click);
            AddItem(menuLayout, "main_form_smart_copy", Resources.vremove, SmartCopy_Click);
            this.toolStrip.Items.Add(new ToolStripSeparator());
            // 会议：投影、签到表决清单、发言组
            this.menuMeeting = AddMenu("main_form_menu_meeting");
            this.menuMeeting.DropDownOpening += new EventHandler(menuMeeting_DropDownOpening);
            this.menuProjectionOn = AddItem(this.menuMeeting, "main_form_projection_on", Resources.projective, ProjectionOn_Click);
            this.menuProjectionOff = AddItem(this.menuMeeting, "main_form_projection_off", Resources.unProjective, ProjectionOff_Click);
            this.menuSetProjectWindow = AddItem(this.menuMeeting, "main_form_set_project_window", null,
                (s, e) => new SetProjectWindow(this).ShowDialog(this));
            this.menuSignList = AddItem(this.menuMeeting, "main_form_sign_list", null,
                (s, e) => new SignListFrm(this).ShowDialog(this));
            AddItem(this.menuMeeting, "main_form_speaking_group", null, (s, e) => new SpeakingGroup().ShowDialog(this));
            // 单元
            ToolStripMenuItem menuUnit = AddMenu("main_form_menu_unit");
            AddItem(menuUnit, "main_form_unit_management", null, UnitManagement_Click);
            AddItem(menuUnit, "main_form_unit_registration", null, UnitRegistration_Click);
            AddItem(menuUnit, "main_form_person_info", null, PersonInfo_Click);
            // 用户登录：工具栏图标显示当前登录类型
            ToolStripMenuItem menuUser = AddMenu("main_form_menu_user");
            this.menuLogin = AddItem(menuUser, "main_form_user_login", Resources.adminUser, (s, e) => new UserAuthentication().ShowDialog(this));
            OnChageMainUIOfLoginType();

            // statusStrip
            this.statusLabelMsg.Spring = true;
            this.statusLabelMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusStrip.Items.Add(this.statusLabelMsg);
            // dockPanel
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingMdi;
            this.dockPanel.Theme = new Code.PlainDockTheme();
            // MainForm
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ToolStripMenuItem AddMenu(string key)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(LanguageHelper.get(key));
            this.menuStrip.Items.Add(menu);
            return menu;
        }

        /// <summary>
        /// 菜单项；带图标的同时加一个工具栏按钮，二者共用同一个处理方法
        /// </summary>
        private ToolStripMenuItem AddItem(ToolStripMenuItem menu, string key, Image image, EventHandler click)
        {
            string text = LanguageHelper.get(key);
            ToolStripMenuItem item = new ToolStripMenuItem(text, image, click);
            menu.DropDownItems.Add(item);
            // Only items created with an image get a toolbar button and a Tag. Code that casts Tag
            // to ToolStripButton and sets a property on it therefore needs items that were created
            // with an image.
            if (image != null)
            {
                // The button shares the menu item's click handler, so both run the same command.
                ToolStripButton button = new ToolStripButton(text, image, click);
                button.DisplayStyle = ToolStripItemDisplayStyle.Image;
                this.toolStrip.Items.Add(button);
                item.Tag = button;
            }
            return item;
        }

        //投影设置与签到清单都作用于当前会议
        private void menuMeeting_DropDownOpening(object sender, EventArgs e)
        {
            // This is checked each time the menu opens, so the two items follow the current
            // meeting without other code having to update them.
            bool hasMeet = this.RootNodeSingle.CurMeet != null;
            this.menuSetProjectWindow.Enabled = hasMeet;
            this.menuSignList.Enabled = hasMeet;
        }
        #endregion

        #region 文件（会议工程的新建、打开、保存属于会议与页面部分）
        private void NewDig_Click(object sender, EventArgs e)
        {
            // "New" only closes the current project. digPath becomes null, so the next save asks
            // for a file.
            CloseDig();
        }

        private void OpenDig_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "dig|*.dig";
            // Cancelling the dialog leaves the open project untouched.
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                OpenDig(dlg.FileName);
            }
        }

        private void SaveDig_Click(object sender, EventArgs e)
        {
            SaveDig();
        }
        #endregion

        #region 画布（页面的编辑工具）
        /// <summary>
        /// 当前激活的场景页面的画布逻辑；没有场景页面时为 null
        /// </summary>
        private DrawAreaDoc ActiveDoc
        {
            get
            {
                // Only PageDrawFrom pages have a canvas. For a PDF page, another child or no child
                // this is null, and every canvas command does nothing.
                PageDrawFrom page = this.ActiveMdiChild as PageDrawFrom;
                return page == null ? null : page.drawArea.drawAreaDoc;
            }
        }

        private void SetTool(DrawArea.DrawToolType tool)
        {
            if (ActiveDoc != null) ActiveDoc.drawArea.ActiveTool = tool;
        }

        private void AddToolItem(ToolStripMenuItem menu, string key, DrawArea.DrawToolType tool)
        {
            // Each call captures its own `tool`, so every menu item selects the tool it was built
            // with.
            AddItem(menu, key, null, (s, e) => SetTool(tool));
        }

        private void Undo_Click(object sender, EventArgs e) { if (ActiveDoc != null) ActiveDoc.drawArea.Undo(); }
        private void Redo_Click(object sender, EventArgs e) { if (ActiveDoc != null) ActiveDoc.drawArea.Redo(); }

        private void Find_Click(object sender, EventArgs e)
        {
            // Without a canvas the find dialog is not shown at all. The search word and match mode
            // are passed to the canvas only on OK.
            if (ActiveDoc == null) return;
            FindUnitDlg dlg = new FindUnitDlg();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                ActiveDoc.OnSearch(dlg.Word, dlg.Match);
            }
        }

        private void Copy_Click(object sender, EventArgs e) { ActiveDoc?.OnCopyObject(); }
        //粘贴到画布上最后的鼠标位置
        private void Paste_Click(object sender, EventArgs e) { ActiveDoc?.OnPasteObject(ActiveDoc.curMousePos); }
        private void Delete_Click(object sender, EventArgs e) { ActiveDoc?.OnDeleteObject(); }
        private void SelectAll_Click(object sender, EventArgs e) { ActiveDoc?.OnSelectAllObject(); }
        private void ZoomIn_Click(object sender, EventArgs e) { ActiveDoc?.OnZoomIn(sender, e); }
        private void ZoomOut_Click(object sender, EventArgs e) { ActiveDoc?.OnZoomOut(sender, e); }
        /// <summary>
        /// "Zoom to selection" and the zoom tool both select the ZoomRect tool.
        /// </summary>
        private void ZoomToSelection_Click(object sender, EventArgs e) { SetTool(DrawArea.DrawToolType.ZoomRect); }
        private void ToolPointer_Click(object sender, EventArgs e) { SetTool(DrawArea.DrawToolType.Pointer); }
        //铅笔：放置座位
        private void ToolPencil_Click(object sender, EventArgs e) { SetTool(DrawArea.DrawToolType.Rectangle); }
        private void ToolText_Click(object sender, EventArgs e) { SetTool(DrawArea.DrawToolType.Text); }
        private void ToolZoom_Click(object sender, EventArgs e) { SetTool(DrawArea.DrawToolType.ZoomRect); }
        //排成一列 / 排成一行
        private void AlignCenter_Click(object sender, EventArgs e) { ActiveDoc?.OnValignTool(); }
        private void AlignMiddle_Click(object sender, EventArgs e) { ActiveDoc?.OnAlignTool(); }
        /// <summary>
        /// The four arc commands differ only in the argument passed to OnArcTool: 1 and 3 here, and
        /// 2 and 4 from the lambdas in InitializeComponent.
        /// </summary>
        private void ArcRow_Click(object sender, EventArgs e) { ActiveDoc?.OnArcTool(1); }
        private void ArcColumn_Click(object sender, EventArgs e) { ActiveDoc?.OnArcTool(3); }
        private void HSpaceEqual_Click(object sender, EventArgs e) { ActiveDoc?.OnEqualHSpaceTool(); }
        private void HSpaceIncrease_Click(object sender, EventArgs e) { ActiveDoc?.OnAddHSpaceTool(); }
        private void HSpaceDecrease_Click(object sender, EventArgs e) { ActiveDoc?.OnReduceHSpaceTool(); }
        private void SameSize_Click(object sender, EventArgs e) { ActiveDoc?.OnResizeObject(sender, e); }
        private void VSpaceEqual_Click(object sender, EventArgs e) { ActiveDoc?.OnEqualVSpaceTool(); }
        private void VSpaceIncrease_Click(object sender, EventArgs e) { ActiveDoc?.OnAddVSpaceTool(); }
        private void VSpaceDecrease_Click(object sender, EventArgs e) { ActiveDoc?.OnReduceVSpaceTool(); }
        private void SmartCopy_Click(object sender, EventArgs e) { ActiveDoc?.OnSmartCopy(); }

        #endregion

        #region 会议运行（投影）
        //投影当前页面
        private void ProjectionOn_Click(object sender, EventArgs e)
        {
            // The active page is marked as projected in the current meeting before the window
            // opens, so ShowProjectedPage finds it. With no active page or no meeting, the window
            // shows whatever page is already marked.
            BDigForm page = this.ActiveMdiChild as BDigForm;
            if (page != null && this.RootNodeSingle.CurMeet != null)
            {
                PageDrawFrom.MarkProjected(this.RootNodeSingle.CurMeet, page);
            }
            ProjectControlButton(true, false);
        }

        private void ProjectionOff_Click(object sender, EventArgs e)
        {
            ProjectControlButton(false, true);
        }

        //投影窗口显示会议的投影页面（ProjectionState）
        private void ShowProjectedPage()
        {
            // This takes the first page in the current meeting whose ProjectionState is set. With
            // no meeting or no marked page, both branches are skipped and the window is only
            // invalidated.
            BDigForm page = this.RootNodeSingle.CurMeet?.ListNodes.OfType<BDigForm>().FirstOrDefault(p => p.ProjectionState);
            if (page is PageDrawFrom)
            {
                DrawArea area = ((PageDrawFrom)page).drawArea;
                // The projection size follows the page's canvas image. SetGraphicslist then hands
                // over the page's drawing area for drawing.
                this.projection.ProjectionSize = area.drawAreaDoc.drawing.Image.Size;
                this.projection.SetGraphicslist(area);
            }
            else if (page is PdfFile.BrowseFile)
            {
                Bitmap bmp = ((PdfFile.BrowseFile)page).Viewer.BitMemory;
                // A PDF page with no rendered bitmap yet returns before Invalidate, leaving the
                // window as it was.
                if (bmp == null) return;
                this.projection.ProjectionSize = bmp.Size;
                // The whole bitmap is used as the source rectangle, from (0,0) to its full width
                // and height.
                this.projection.SetPDFInfo(bmp, new RectangleF(0, 0, bmp.Width, bmp.Height));
            }
            this.projection.Invalidate();
        }

        private void SetProjectionButtons()
        {
            // Each state is set on the menu item and on its toolbar button.
            bool on = this.projection != null;
            this.menuProjectionOn.Enabled = !on;
            ((ToolStripButton)this.menuProjectionOn.Tag).Enabled = !on;
            this.menuProjectionOff.Enabled = on;
            ((ToolStripButton)this.menuProjectionOff.Tag).Enabled = on;
        }
        #endregion

        #region 单元
        private void UnitManagement_Click(object sender, EventArgs e)
        {
            //单元即当前会议的人员
            if (this.RootNodeSingle.CurMeet == null)
            {
                MessageBox.Show(LanguageHelper.get("root_node_single_not_found_db"));
                return;
            }
            // The management data is reloaded from the root node on every opening, before
            // UnitArt.Load and before the modal dialog is shown.
            this.RootNodeSingle.Reload_TouchScreenManagementData();
            UnitArt.Load();
            UnitManagement unitManagement = new UnitManagement();
            unitManagement.mRootNodeSingle = this.RootNodeSingle;
            unitManagement.ShowDialog(this);
        }

        //人员信息（当前会议的参会人员）
        private void PersonInfo_Click(object sender, EventArgs e)
        {
            if (this.RootNodeSingle.CurMeet == null)
            {
                MessageBox.Show(LanguageHelper.get("root_node_single_not_found_db"));
                return;
            }
            new PersonInfoWin().ShowDialog(this);
        }

        private void UnitRegistration_Click(object sender, EventArgs e)
        {
            // The non-modal window is reused while it is alive. After the user closes it
            // (IsDisposed), a fresh one is created. Owner keeps it in front of the main window.
            if (this.unitRegistrationUpgrade == null || this.unitRegistrationUpgrade.IsDisposed)
            {
                this.unitRegistrationUpgrade = new UnitRegistrationUpgrade();
                this.unitRegistrationUpgrade.Owner = this;
            }
            this.unitRegistrationUpgrade.Show();
            this.unitRegistrationUpgrade.Activate();
        }
        #endregion

        #region BMainFrm 钩子
        public override void OnChangeMainTitleText()
        {
            string title = LanguageHelper.get("main_form_title");
            string project = this.RootNodeSingle.ProjectName;
            // For example, title "T" with project "A" gives "T - A". With no project name the
            // title stays "T".
            this.Text = string.IsNullOrEmpty(project) ? title : title + " - " + project;
        }

        public override void OnShowBDigFrm(BDigForm pageFrm)
        {
            // Every page, scene or PDF, is docked as a document tab in the dock panel.
            pageFrm.Show(this.dockPanel, DockState.Document);
        }

        /// <summary>
        /// 新建页面并加到会议中显示；文档页面先选择 PDF 文件，取消则不建
        /// </summary>
        public override BDigForm CreateNewDigFrm(MeetNode mNode, EPageType pageType)
        {
            // A scene page gets a generated name. A PDF page first asks for a file and returns
            // null if cancelled, after disposing the unused form. Any other page type also returns
            // null.
            BDigForm page = null;
            switch (pageType)
            {
                case EPageType.SCENE_PAGE:
                    page = new PageDrawFrom(this, mNode);
                    page.TitleName = Utility.GetNewPageName(mNode);
                    break;
                case EPageType.WORDPDF_PAGE:
                    PdfFile.BrowseFile browseFile = new PdfFile.BrowseFile(this);
                    if (!browseFile.OpenFile())
                    {
                        browseFile.Dispose();
                        return null;
                    }
                    page = browseFile;
                    break;
            }
            if (page == null) return null;
            // The id is the largest id in the meeting plus one, because page elements are stored
            // by page id.
            page.PageId = NewPageId(mNode);
            // 同名页面已存在时用新页面名
            if (!mNode.ListNodeAdd(page))
            {
                // If adding fails under the original name, the page gets a new generated name and
                // is added again. The result of this second add is not checked.
                page.TitleName = Utility.GetNewPageName(mNode);
                mNode.ListNodeAdd(page);
            }
            OnShowBDigFrm(page);
            // The tree is refreshed so the new page appears under its meeting.
            this.m_solutionExplorer.UpdateTreeNode();
            return page;
        }

        //有会议时才可“保存模板”
        public override void enablebtn(bool key)
        {
            // The menu item and its toolbar button are toggled together.
            this.menuSaveTemplate.Enabled = key;
            ((ToolStripButton)this.menuSaveTemplate.Tag).Enabled = key;
        }

        /// <summary>
        /// 登录类型图标：后台管理 / 投票管理 / 普通用户
        /// </summary>
        public override void OnChageMainUIOfLoginType()
        {
            // The admin icon is the default for any login type other than the project and command
            // types.
            Image image = Resources.adminUser;
            if (this.RootNodeSingle.LoginType == ELoginType.PROJECT_USER_LOGIN) image = Resources.projUser;
            else if (this.RootNodeSingle.LoginType == ELoginType.COMMAND_USER_LOGIN) image = Resources.commonUser;
            this.menuLogin.Image = image;
            ((ToolStripButton)this.menuLogin.Tag).Image = image;
            //已打开的页面随登录类型改变右键菜单
            foreach (BDigForm page in this.RootNodeSingle.ListNodes.SelectMany(m => m.ListNodes).OfType<BDigForm>())
            {
                // Pages of every meeting are updated, not just those of the current meeting.
                page.LoginType = this.RootNodeSingle.LoginType;
            }
        }

        //系统消息显示在状态栏
        public override void OnShowErrorMsg(string emsg)
        {
            // BeginInvoke posts the call to the UI thread and returns at once. The message is then
            // set there.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(OnShowErrorMsg), emsg);
                return;
            }
            this.statusLabelMsg.Text = emsg;
        }

        //状态栏每个名称一个标签
        private void SetStatusBarLabel(string name, string text)
        {
            // Labels are looked up by Name. The first call for a name adds a label, and later
            // calls overwrite its text, for example "Size: 800x600".
            ToolStripItem label = this.statusStrip.Items[name];
            if (label == null)
            {
                label = new ToolStripStatusLabel { Name = name };
                this.statusStrip.Items.Add(label);
            }
            label.Text = name + ": " + text;
        }

        //关闭在线单元窗口
        public override void exitonline()
        {
            // frm is closed only while it is still alive, but the field is cleared either way.
            if (this.frm != null && !this.frm.IsDisposed)
            {
                this.frm.Close();
            }
            this.frm = null;
        }

        //签到结束：当前会议各页面退出 IC 卡签到显示
        public override void exiticsign()
        {
            // Only pages of the current meeting are affected. Without a meeting nothing happens.
            MeetNode meet = this.RootNodeSingle.CurMeet;
            if (meet == null) return;
            foreach (IBaseNode node in meet.ListNodes)
            {
                BDigForm page = node as BDigForm;
                if (page != null)
                {
                    page.ICSign(false, false, 0);
                }
            }
        }

        //有茶水申请：打开（或前置）茶水申请窗口
        public override void WaterEvent()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(WaterEvent));
                return;
            }
            // The same reuse pattern as the registration window applies. A new window starts with
            // an empty GraphicsList list.
            if (this.shortMsgForm == null || this.shortMsgForm.IsDisposed)
            {
                this.shortMsgForm = new ShortMsgForm(new List<GraphicsList>());
                this.shortMsgForm.Owner = this;
            }
            this.shortMsgForm.Show();
            this.shortMsgForm.Activate();
        }

        //茶水申请窗口已关闭
        public override void WaterCloseEvent()
        {
            // Clearing the field makes the next WaterEvent create a new window.
            this.shortMsgForm = null;
        }

        /// <summary>
        /// 打开（Open）或关闭（Cancel）第二屏上的投影窗口，显示会议的投影页面；只有一个屏幕时不能投影
        /// </summary>
        public override void ProjectControlButton(Boolean Open, Boolean Cancel)
        {
            // A window is created only when none exists. With a single screen a message is shown
            // and the method returns before the buttons are updated. Otherwise the window covers
            // the bounds of Screen.AllScreens[1].
            if (Open && this.projection == null)
            {
                if (Screen.AllScreens.Length <= 1)
                {
                    MessageBox.Show(LanguageHelper.get("draw_button_check_only_one_screen"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                this.projection = new FrmProjection();
                this.projection.StartPosition = FormStartPosition.Manual;
                this.projection.Bounds = Screen.AllScreens[1].Bounds;
                this.projection.Show();
            }
            // This also runs when the window already existed, so a second Open just redraws the
            // projected page.
            if (Open)
            {
                ShowProjectedPage();
            }
            // With Open and Cancel both true, the window is opened and then closed in the same
            // call.
            if (Cancel && this.projection != null)
            {
                this.projection.Close();
                this.projection = null;
            }
            SetProjectionButtons();
        }

        //页面重画、投影页面切换后刷新投影
        public override void RefreshMain()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(RefreshMain));
                return;
            }
            // Without an open projection window there is nothing to redraw.
            if (this.projection != null)
            {
                ShowProjectedPage();
            }
        }
        #endregion
    }
}
