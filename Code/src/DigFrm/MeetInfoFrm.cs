/*
 * Dialog for a meeting's title, start and end time and memo; the constructor fills the fields from
 * an existing MeetNode, or leaves them at their defaults for a new meeting. On OK the title is
 * trimmed, must be non-empty and must not name a different sibling node. Then either a new
 * MeetNode is created with its database, or an existing one is renamed along with its database
 * file. The result is exposed through CurNode, and FlagNewMeet becomes true only for a newly
 * created meeting.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Code;
using Code.DataInfo;

namespace Code.DigFrm
{
    /// <summary>
    /// 会议信息：新建会议（node 为 null）或修改会议属性（标题、开始和结束时间、备注）。
    /// 新建时确定后 CurNode 为新会议（数据库由模板建好），FlagNewMeet 为 true；
    /// 修改时 CurNode 为原会议，改名时会议数据库文件随之改名。
    /// fromTemplate：从模板打开的会议，标题栏显示“新建会议”。
    /// </summary>
    public class MeetInfoFrm : Form
    {
        private MeetNode m_EditNode;

        private Label labelTitle;
        private Label labelStart;
        private Label labelEnd;
        private Label labelMemo;
        private TextBox textBoxTitle;
        private DateTimePicker dateTimeStart;
        private DateTimePicker dateTimeEnd;
        private TextBox textBoxMemo;
        private Button buttonOK;
        private Button buttonCancel;

        public MeetInfoFrm(BMainFrm frm, MeetNode node, bool fromTemplate)
        {
            InitializeComponent();
            m_EditNode = node;
            // Only the window title depends on fromTemplate; the fields still come from node.
            this.Text = LanguageHelper.get(node == null || fromTemplate ? "solution_explore_new_meeting" : "solution_explore_meeting_attr");
            this.labelTitle.Text = LanguageHelper.get("meet_info_frm_title");
            this.labelStart.Text = LanguageHelper.get("meet_info_frm_start_time");
            this.labelEnd.Text = LanguageHelper.get("meet_info_frm_end_time");
            this.labelMemo.Text = LanguageHelper.get("meet_info_frm_memo");
            this.buttonOK.Text = LanguageHelper.get("Global_Ok");
            this.buttonCancel.Text = LanguageHelper.get("Global_Cancel");

            if (node != null)
            {
                this.textBoxTitle.Text = node.TitleName;
                this.textBoxMemo.Text = node.MeetMemo;
                //未设置过时间的会议用当前时间
                if (node.MeetStartTime != DateTime.MinValue) this.dateTimeStart.Value = node.MeetStartTime;
                // DateTime.MinValue lies below DateTimePicker's minimum date, so assigning it
                // would throw; such values are skipped.
                if (node.MeetEndTime != DateTime.MinValue) this.dateTimeEnd.Value = node.MeetEndTime;
            }
        }

        /// <summary>
        /// 新建或修改后的会议
        /// </summary>
        public MeetNode CurNode { get; set; }

        /// <summary>
        /// 是否为新建的会议
        /// </summary>
        public bool FlagNewMeet { get; set; }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string title = this.textBoxTitle.Text.Trim();
            if (title.Length == 0)
            {
                MessageBox.Show(LanguageHelper.get("meet_info_frm_empty_title"));
                return;
            }
            //会议名同级唯一（会议数据库文件也以会议名命名）
            IBaseNode same = RootNodeSingle.GetInstance().ListNodeFindChirdByName(title);
            // Finding the node being edited is allowed, so saving without renaming passes the
            // check.
            if (same != null && same != m_EditNode)
            {
                MessageBox.Show(LanguageHelper.get("meet_info_frm_exist_meet_name"));
                return;
            }

            MeetNode node = m_EditNode;
            if (node == null)
            {
                node = new MeetNode();
                node.TitleName = title;
                // Filename follows TitleName, as the rename path below relies on, so the title is
                // set before the database is created.
                node.Sqlite.CreateNewDataBase();
                FlagNewMeet = true;
            }
            else if (node.TitleName != title)
            {
                // Read before TitleName changes, because Sqlite.Filename reflects the title;
                // afterwards the same property gives the new path.
                string oldFile = node.Sqlite.Filename;
                node.TitleName = title;
                if (File.Exists(oldFile))
                {
                    // File.Move throws if the target exists, so any file already at the new path
                    // is deleted first; nothing changes on disk when the old file is missing.
                    File.Delete(node.Sqlite.Filename);
                    File.Move(oldFile, node.Sqlite.Filename);
                }
            }
            // Times and memo are written for both new and edited meetings.
            node.MeetStartTime = this.dateTimeStart.Value;
            node.MeetEndTime = this.dateTimeEnd.Value;
            node.MeetMemo = this.textBoxMemo.Text;
            // CurNode stays unset unless every check above passes.
            CurNode = node;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelStart = new System.Windows.Forms.Label();
            this.labelEnd = new System.Windows.Forms.Label();
            this.labelMemo = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.dateTimeStart = new System.Windows.Forms.DateTimePicker();
            this.dateTimeEnd = new System.Windows.Forms.DateTimePicker();
            this.textBoxMemo = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(12, 18);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(90, 20);
            this.labelTitle.Text = "会议名称";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new System.Drawing.Point(108, 15);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(240, 21);
            this.textBoxTitle.TabIndex = 0;
            // 
            // labelStart
            // 
            this.labelStart.Location = new System.Drawing.Point(12, 50);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(90, 20);
            this.labelStart.Text = "开始时间";
            // 
            // dateTimeStart
            // 
            this.dateTimeStart.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateTimeStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeStart.Location = new System.Drawing.Point(108, 47);
            this.dateTimeStart.Name = "dateTimeStart";
            this.dateTimeStart.Size = new System.Drawing.Size(240, 21);
            this.dateTimeStart.TabIndex = 1;
            // 
            // labelEnd
            // 
            this.labelEnd.Location = new System.Drawing.Point(12, 82);
            this.labelEnd.Name = "labelEnd";
            this.labelEnd.Size = new System.Drawing.Size(90, 20);
            this.labelEnd.Text = "结束时间";
            // 
            // dateTimeEnd
            // 
            this.dateTimeEnd.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateTimeEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeEnd.Location = new System.Drawing.Point(108, 79);
            this.dateTimeEnd.Name = "dateTimeEnd";
            this.dateTimeEnd.Size = new System.Drawing.Size(240, 21);
            this.dateTimeEnd.TabIndex = 2;
            // 
            // labelMemo
            // 
            this.labelMemo.Location = new System.Drawing.Point(12, 114);
            this.labelMemo.Name = "labelMemo";
            this.labelMemo.Size = new System.Drawing.Size(90, 20);
            this.labelMemo.Text = "备注";
            // 
            // textBoxMemo
            // 
            this.textBoxMemo.Location = new System.Drawing.Point(108, 111);
            this.textBoxMemo.Multiline = true;
            this.textBoxMemo.Name = "textBoxMemo";
            this.textBoxMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxMemo.Size = new System.Drawing.Size(240, 80);
            this.textBoxMemo.TabIndex = 3;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(192, 205);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "确定";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(273, 205);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "取消";
            // 
            // MeetInfoFrm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(362, 242);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.labelStart);
            this.Controls.Add(this.dateTimeStart);
            this.Controls.Add(this.labelEnd);
            this.Controls.Add(this.dateTimeEnd);
            this.Controls.Add(this.labelMemo);
            this.Controls.Add(this.textBoxMemo);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MeetInfoFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
