/*
 * A dialog that lets the user assign a page of the current meet to each of eleven button events:
 * start, end and exit for vote, election and rating, plus start and end for sign. On load it lists
 * the meet's page titles in the left list view. It fills a hidden drop-down with the same titles,
 * preceded by an unactived-page label, and writes each event's current page into the second column
 * of the event list. Selecting an event row moves the drop-down over that row's page cell, and
 * picking an entry copies its text into the cell. OK writes all eleven cells back to the meet's
 * ProjectWindowPage by row index and closes, while Close leaves the meet unchanged.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Code;
using Code.DataInfo;
using Excel;
using NetCommunicate;

namespace CaldeLio
{
	/// <summary>
	/// The constructor, the load handler and buttonOK_Click all address the rows of listViewEvent
	/// by fixed indexes 0 to 10, so the designer's resource items must stay eleven and in this
	/// order.
	/// </summary>
	public class SetProjectWindow : Form
	{
	    /// <summary>
	    /// Owning main form: its RootNodeSingle.CurMeet supplies the pages and receives the result.
	    /// It stays null with the parameterless constructor. The page-list and drop-down fills
	    /// check it, but the event-row fill and OK read through it directly, so the form expects to
	    /// be built with a MainForm that has a current meet.
	    /// </summary>
	    MainForm myParentWin = null;
	    
		/// <summary>
		/// Single in-place editor shared by all event rows. It is created by InitComboBox during
		/// load and is null before that, which the column-width handler checks.
		/// </summary>
		ComboBox comboBox = null;
		
		/// <summary>
		/// One side of splitContainer1 holds the page list through splitContainer2. The other side
		/// holds the event list and the two buttons through splitContainer3. Texts and sizes come
		/// from the form's resources.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.ListView listViewPage;
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.SplitContainer splitContainer3;
		private System.Windows.Forms.ListView listViewEvent;
		private System.Windows.Forms.ColumnHeader columnEvent;
		private System.Windows.Forms.ColumnHeader columnActivePage;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonOK;
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose call, not on the
			// finalizer path.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetProjectWindow));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.listViewPage = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.listViewEvent = new System.Windows.Forms.ListView();
            this.columnEvent = new System.Windows.Forms.ColumnHeader();
            this.columnActivePage = new System.Windows.Forms.ColumnHeader();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.listViewPage);
            // 
            // listViewPage
            // 
            this.listViewPage.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName});
            resources.ApplyResources(this.listViewPage, "listViewPage");
            this.listViewPage.FullRowSelect = true;
            this.listViewPage.GridLines = true;
            this.listViewPage.HideSelection = false;
            this.listViewPage.Name = "listViewPage";
            this.listViewPage.UseCompatibleStateImageBehavior = false;
            this.listViewPage.View = System.Windows.Forms.View.Details;
            // 
            // columnName
            // 
            resources.ApplyResources(this.columnName, "columnName");
            // 
            // splitContainer3
            // 
            this.splitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.listViewEvent);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.buttonClose);
            this.splitContainer3.Panel2.Controls.Add(this.buttonOK);
            // 
            // listViewEvent
            // 
            this.listViewEvent.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnEvent,
            this.columnActivePage});
            resources.ApplyResources(this.listViewEvent, "listViewEvent");
            this.listViewEvent.FullRowSelect = true;
            this.listViewEvent.GridLines = true;
            this.listViewEvent.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewEvent.HideSelection = false;
            this.listViewEvent.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewEvent.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewEvent.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewEvent.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewEvent.Items3"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewEvent.Items4"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewEvent.Items5"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewEvent.Items6"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewEvent.Items7"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewEvent.Items8"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewEvent.Items9"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewEvent.Items10")))});
            this.listViewEvent.MultiSelect = false;
            this.listViewEvent.Name = "listViewEvent";
            this.listViewEvent.UseCompatibleStateImageBehavior = false;
            this.listViewEvent.View = System.Windows.Forms.View.Details;
            this.listViewEvent.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listViewEvent_ItemDrag);
            this.listViewEvent.SelectedIndexChanged += new System.EventHandler(this.listViewEvent_SelectedIndexChanged);
            // 
            // columnEvent
            // 
            resources.ApplyResources(this.columnEvent, "columnEvent");
            // 
            // columnActivePage
            // 
            resources.ApplyResources(this.columnActivePage, "columnActivePage");
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // SetProjectWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetProjectWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SetProjectWindow_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Builds the controls from resources, then replaces the header and row texts with strings
		/// for the active language.
		/// </summary>
		public SetProjectWindow()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// Applied before the explicit assignments below, so those per-key texts are the ones
			// that remain.
			LanguageHelper.SetLang(LanguageHelper.LANG,this,this.GetType(), false);
            this.listViewPage.Columns[0].Text = LanguageHelper.get("set_project_window_lv_page_head_page_name");
            this.listViewEvent.Columns[0].Text = LanguageHelper.get("set_project_window_lv_event_head_button_event");
            this.listViewEvent.Columns[1].Text = LanguageHelper.get("set_project_window_lv_event_head_page");
            // These indexes fix what each row means: 0-2 vote, 3-5 election, 6-8 rating and 9-10
            // sign. They match the page properties read on load and written in buttonOK_Click.
            this.listViewEvent.Items[0].Text = LanguageHelper.get("set_project_window_lv_event_item_start_vote");
            this.listViewEvent.Items[1].Text = LanguageHelper.get("set_project_window_lv_event_item_end_vote");
            this.listViewEvent.Items[2].Text = LanguageHelper.get("set_project_window_lv_event_item_exit_vote");
            this.listViewEvent.Items[3].Text = LanguageHelper.get("set_project_window_lv_event_item_start_xuanju");
            this.listViewEvent.Items[4].Text = LanguageHelper.get("set_project_window_lv_event_item_end_xuanju");
            this.listViewEvent.Items[5].Text = LanguageHelper.get("set_project_window_lv_event_item_exit_xuanju");
            this.listViewEvent.Items[6].Text = LanguageHelper.get("set_project_window_lv_event_item_start_pinji");
            this.listViewEvent.Items[7].Text = LanguageHelper.get("set_project_window_lv_event_item_end_pinji");
            this.listViewEvent.Items[8].Text = LanguageHelper.get("set_project_window_lv_event_item_exit_pinji");
            this.listViewEvent.Items[9].Text = LanguageHelper.get("set_project_window_lv_event_item_start_sign");
            this.listViewEvent.Items[10].Text = LanguageHelper.get("set_project_window_lv_event_item_end_sign");
        }

        /// <summary>
        /// Used by the main form. The chained constructor has already built and localized the
        /// controls, and the parent is first read in the Load handler.
        /// </summary>
        public SetProjectWindow(MainForm mainfrm)
            : this()
        {
            myParentWin = mainfrm;
        }

        /// <summary>
        /// Runs when the form is first shown. It builds the editor, fills the page list and then
        /// fills the page column of every event row from the meet's stored settings.
        /// </summary>
        private void SetProjectWindow_Load(object sender, EventArgs e)
        {
            InitComboBox();
            // Attached only after InitComboBox, because comboBox is null until then.
            comboBox.SelectedIndexChanged+=new EventHandler(comboBox_SelectedIndexChanged);
            // Titles are listed only when there is a parent, a current meet and at least one page.
            if (myParentWin != null)
            {
                if (myParentWin.RootNodeSingle.CurMeet != null)
                {
                    if (myParentWin.RootNodeSingle.CurMeet.ListNodes.Count > 0)
                    {
                        foreach (IBaseNode node in myParentWin.RootNodeSingle.CurMeet.ListNodes)
                        {
                            // Every node is cast to BDigForm for its TitleName, so a node of
                            // another type throws InvalidCastException.
                            BDigForm bform = (BDigForm)node;
                            ListViewItem item1 = new ListViewItem(bform.TitleName);
                            listViewPage.Items.Add(item1);
                        }
                    }
                }
            }

            // Every row follows the same rule. An ID of -1 shows the stored page name text as it
            // is. Otherwise GetProjectTitleName looks the ID up, and a null result shows the
            // unactived-page label. For example, StartVotePageID 5 with no title found puts that
            // label in row 0.
            if (myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartVotePageID ==-1)
                listViewEvent.Items[0].SubItems[1].Text = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartVotePage;
            else
            {
                string name = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.GetProjectTitleName(myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartVotePageID);
                if (name == null)
                    listViewEvent.Items[0].SubItems[1].Text = LanguageHelper.get("set_project_window_unactived_page");
                else
                    listViewEvent.Items[0].SubItems[1].Text = name;
            }

            if (myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndVotePageID == -1)
                listViewEvent.Items[1].SubItems[1].Text = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndVotePage;
            else
            {
                string name = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.GetProjectTitleName(myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndVotePageID);
                if (name == null)
                    listViewEvent.Items[1].SubItems[1].Text = LanguageHelper.get("set_project_window_unactived_page");
                else
                    listViewEvent.Items[1].SubItems[1].Text = name;
            }

            if (myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.QuitVotePageID == -1)
                listViewEvent.Items[2].SubItems[1].Text = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.QuitVotePage;
            else
            {
                string name = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.GetProjectTitleName(myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.QuitVotePageID);
                if (name == null)
                    listViewEvent.Items[2].SubItems[1].Text = LanguageHelper.get("set_project_window_unactived_page");
                else
                    listViewEvent.Items[2].SubItems[1].Text = name;
            }

            // Rows 3 to 5 take the election pages, 6 to 8 the rating pages and 9 to 10 the sign
            // pages, in the order set in the constructor.
            if (myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartElectionPageID == -1)
                listViewEvent.Items[3].SubItems[1].Text = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartElectionPage;
            else
            {
                string name = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.GetProjectTitleName(myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartElectionPageID);
                if (name == null)
                    listViewEvent.Items[3].SubItems[1].Text = LanguageHelper.get("set_project_window_unactived_page");
                else
                    listViewEvent.Items[3].SubItems[1].Text = name;
            }

            if (myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndElectionPageID == -1)
                listViewEvent.Items[4].SubItems[1].Text = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndElectionPage;
            else
            {
                string name = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.GetProjectTitleName(myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndElectionPageID);
                if (name == null)
                    listViewEvent.Items[4].SubItems[1].Text = LanguageHelper.get("set_project_window_unactived_page");
                else
                    listViewEvent.Items[4].SubItems[1].Text = name;
            }
            

            if (myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.QuitElectionPageID == -1)
                listViewEvent.Items[5].SubItems[1].Text = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.QuitElectionPage;
            else
            {
                string name = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.GetProjectTitleName(myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.QuitElectionPageID);
                if (name == null)
                    listViewEvent.Items[5].SubItems[1].Text = LanguageHelper.get("set_project_window_unactived_page");
                else
                    listViewEvent.Items[5].SubItems[1].Text = name;
            }

            if (myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartRatingPageID == -1)
                listViewEvent.Items[6].SubItems[1].Text = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartRatingPage;
            else
            {
                string name = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.GetProjectTitleName(myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartRatingPageID);
                if (name == null)
                    listViewEvent.Items[6].SubItems[1].Text = LanguageHelper.get("set_project_window_unactived_page");
                else
                    listViewEvent.Items[6].SubItems[1].Text = name;
            }

            if (myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndRatingPageID == -1)
                listViewEvent.Items[7].SubItems[1].Text = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndRatingPage;
            else
            {
                string name = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.GetProjectTitleName(myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndRatingPageID);
                if (name == null)
                    listViewEvent.Items[7].SubItems[1].Text = LanguageHelper.get("set_project_window_unactived_page");
                else
                    listViewEvent.Items[7].SubItems[1].Text = name;
            }

            if (myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.QuitRatingPageID == -1)
                listViewEvent.Items[8].SubItems[1].Text = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.QuitRatingPage;
            else
            {
                string name = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.GetProjectTitleName(myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.QuitRatingPageID);
                if (name == null)
                    listViewEvent.Items[8].SubItems[1].Text = LanguageHelper.get("set_project_window_unactived_page");
                else
                    listViewEvent.Items[8].SubItems[1].Text = name;
            }

            if (myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartSignPageID == -1)
                listViewEvent.Items[9].SubItems[1].Text = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartSignPage;
            else
            {
                string name = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.GetProjectTitleName(myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartSignPageID);
                if (name == null)
                    listViewEvent.Items[9].SubItems[1].Text = LanguageHelper.get("set_project_window_unactived_page");
                else
                    listViewEvent.Items[9].SubItems[1].Text = name;
            }

            if (myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndSignPageID == -1)
                listViewEvent.Items[10].SubItems[1].Text = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndSignPage;
            else
            {
                string name = myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.GetProjectTitleName(myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndSignPageID);
                if (name == null)
                    listViewEvent.Items[10].SubItems[1].Text = LanguageHelper.get("set_project_window_unactived_page");
                else
                    listViewEvent.Items[10].SubItems[1].Text = name;
            }
        }

        /// <summary>
        /// Creates the editor as a drop-down sized to the page column and parents it to
        /// listViewEvent. Its Location is therefore in the list view's client coordinates, the same
        /// space as item positions.
        /// </summary>
        private void InitComboBox()
        {
            comboBox = new ComboBox();
            comboBox.Width = listViewEvent.Columns[1].Width;
            listViewEvent.Controls.Add(comboBox);
            // Stays hidden until an event row is selected.
            comboBox.Hide();
            // DropDownList allows only listed entries, no typed text.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Items.Clear();
            if (myParentWin != null)
            {
                if (myParentWin.RootNodeSingle.CurMeet != null)
                {
                    // Entry 0 is the unactived-page label, followed by one entry per page title.
                    // With no pages the drop-down stays empty, without even that label.
                    if (myParentWin.RootNodeSingle.CurMeet.ListNodes.Count > 0)
                    {
                        comboBox.Items.Add(LanguageHelper.get("set_project_window_unactived_page"));
                        foreach (IBaseNode node in myParentWin.RootNodeSingle.CurMeet.ListNodes)
                        {
                            BDigForm bform = (BDigForm)node;
                            // The entries are the same title strings the event cells show, so OK
                            // ends up storing titles rather than list positions.
                            comboBox.Items.Add(bform.TitleName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the editor over the selected row's page cell. x is the first column's width and y
        /// the item's top edge. For example, a first column 120 pixels wide and an item at y 40
        /// place the box at (120, 40).
        /// </summary>
        private void listViewEvent_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so there is at most one selection. The event also fires when the
            // selection is cleared, and that case returns here.
            if (listViewEvent.SelectedIndices.Count < 1) return;
            int index = listViewEvent.SelectedIndices[0];

            int x = listViewEvent.Columns[0].Width;
            int y = listViewEvent.Items[index].Position.Y;
            string text;
            // If the item has no sub-items, the literal text "null" is handed to the editor
            // instead.
            if (listViewEvent.Items[index].SubItems.Count > 0)
                text = listViewEvent.Items[index].SubItems[1].Text;
            else
                text = "null";
            comboBox.Text = text;
            comboBox.Location = new Point(x, y);
            // The editor stays visible after this, and later selections only move it.
            comboBox.Show();

        }

        /// <summary>
        /// Copies the picked entry into the selected row's page cell. Only the list view changes,
        /// and nothing reaches the meet until OK.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewEvent.SelectedIndices.Count < 1) return;
            int index = listViewEvent.SelectedIndices[0];
            listViewEvent.Items[index].SubItems[1].Text = comboBox.Text;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closes without writing, so every change made in the event list is dropped.
            this.Close();
        }

        /// <summary>
        /// Writes back by row index. Each cell text becomes the matching page name property and is
        /// also passed to SetPageId along with that property's name as a literal. A row's index,
        /// its property and its literal must stay paired as in the load handler. The unactived-page
        /// label is stored as text like any title.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartVotePage = listViewEvent.Items[0].SubItems[1].Text;
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.SetPageId("StartVotePage",listViewEvent.Items[0].SubItems[1].Text);
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndVotePage = listViewEvent.Items[1].SubItems[1].Text;
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.SetPageId("EndVotePage", listViewEvent.Items[1].SubItems[1].Text);
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.QuitVotePage = listViewEvent.Items[2].SubItems[1].Text;
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.SetPageId("QuitVotePage", listViewEvent.Items[2].SubItems[1].Text);
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartElectionPage = listViewEvent.Items[3].SubItems[1].Text;
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.SetPageId("StartElectionPage", listViewEvent.Items[3].SubItems[1].Text);
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndElectionPage = listViewEvent.Items[4].SubItems[1].Text;
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.SetPageId("EndElectionPage", listViewEvent.Items[4].SubItems[1].Text);
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.QuitElectionPage = listViewEvent.Items[5].SubItems[1].Text;
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.SetPageId("QuitElectionPage", listViewEvent.Items[5].SubItems[1].Text);
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartRatingPage = listViewEvent.Items[6].SubItems[1].Text;
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.SetPageId("StartRatingPage", listViewEvent.Items[6].SubItems[1].Text);
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndRatingPage = listViewEvent.Items[7].SubItems[1].Text;
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.SetPageId("EndRatingPage", listViewEvent.Items[7].SubItems[1].Text);
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.QuitRatingPage = listViewEvent.Items[8].SubItems[1].Text;
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.SetPageId("QuitRatingPage", listViewEvent.Items[8].SubItems[1].Text);
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.StartSignPage = listViewEvent.Items[9].SubItems[1].Text;
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.SetPageId("StartSignPage", listViewEvent.Items[9].SubItems[1].Text);
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.EndSignPage = listViewEvent.Items[10].SubItems[1].Text;
            myParentWin.RootNodeSingle.CurMeet.ProjectWindowPage.SetPageId("EndSignPage", listViewEvent.Items[10].SubItems[1].Text);
            // Reached only after all eleven rows have been written.
            this.Close();
        }

        /// <summary>
        /// Despite its name, this is attached to ColumnWidthChanging, so it runs while a column is
        /// being resized. It keeps the editor as wide as the page column and places it at the first
        /// row's top edge, whichever row is selected.
        /// </summary>
        private void listViewEvent_ItemDrag(object sender, ColumnWidthChangingEventArgs e)
        {
            // The editor exists only after load, so a resize before that is ignored.
            if (comboBox != null)
            {
                comboBox.Width = listViewEvent.Columns[1].Width;
                int x = listViewEvent.Columns[0].Width;
                int y = listViewEvent.Items[0].Position.Y;
                comboBox.Location = new Point(x, y);
            }
        }
	}
}
