/*
 * Collects the name, mode, countdown and color for a new speaking group. On OK it appends the
 * group, with an empty member list, to Common.GroupDataStructList. The caller must call
 * SetNewGroupID before showing the dialog; otherwise the group keeps id 0. The countdown box
 * accepts only digits and is enabled only for the countdown mode. The color is kept as an
 * "A,R,G,B" string, which SpeakingGroup parses back into a row background. Closing the form
 * without OK adds nothing.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Code.DigFrm
{
    public class SpeakingGroupAdd : Form
    {
        private Label GroupName;
        private Label GroupMode;
        private Label GroupCountdown;
        private MaskedTextBox GroupNameData;
        private MaskedTextBox GroupCountdownData;
        private ComboBox GroupModeData;
        private Button Btn_OK;
        private Label GroupColorData;
        private Label GroupColor;
        private Label label1;
        private int mGroupID = 0;
        /// <summary>
        /// Matches the IndianRed background of GroupColorData, so if no color is picked the stored
        /// color is the one shown.
        /// </summary>
        private string mGroupColor = "255,205,92,92";

        private System.ComponentModel.IContainer components = null;

        public SpeakingGroupAdd()
        {
            InitializeComponent();
            // Starts disabled because index 0 is selected below, and only mode 2 uses a countdown.
            GroupCountdownData.Enabled = false;
            GroupModeData.Items.Add(LanguageSwitching.ObtainTranslation("不记录发言计时"));
            GroupModeData.Items.Add(LanguageSwitching.ObtainTranslation("记录发言计时"));
            GroupModeData.Items.Add(LanguageSwitching.ObtainTranslation("发言倒计时"));
            GroupModeData.SelectedIndex = 0;
            GroupCountdownData.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
        }

        /// <summary>
        /// Uses the id after the current highest one: MaxID 4 gives id 5 and a default name ending
        /// in 5.
        /// </summary>
        public void SetNewGroupID(int MaxID)
        {
            mGroupID = MaxID + 1;
            GroupNameData.Text = LanguageSwitching.ObtainTranslation("新建发言组") + mGroupID.ToString();
        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            GroupDataStruct groupData = new GroupDataStruct();
            groupData.group_id = mGroupID;
            groupData.group_name = GroupNameData.Text;
            // The combo index becomes the mode value directly: 0, 1 or 2.
            groupData.group_mode = GroupModeData.SelectedIndex;
            // An empty countdown box, or a value too large for int, stores 0 instead.
            try
            {
                groupData.group_countdown = int.Parse(GroupCountdownData.Text);
            }
            catch(Exception)
            {
                groupData.group_countdown = 0;
            }
            groupData.group_color = mGroupColor;
            groupData.group_memberlist = new System.Collections.Generic.List<int>();
            Common.GroupDataStructList.Add(groupData);
            Close();
        }

        /// <summary>
        /// Tests the text as it would read with the key appended at the end, and rejects the key
        /// unless the result is all digits. Control keys such as Backspace always pass.
        /// </summary>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar))
            {
                string formatMatch = @"^\d*$";
                Regex regex = new Regex(formatMatch);
                bool match = regex.IsMatch(GroupCountdownData.Text + e.KeyChar.ToString());
                if(!match)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Only index 2, the countdown mode, enables the countdown box.
        /// </summary>
        private void GroupModeData_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(GroupModeData.SelectedIndex == 0)
            {
                GroupCountdownData.Enabled = false;
            }
            else if (GroupModeData.SelectedIndex == 1)
            {
                GroupCountdownData.Enabled = false;
            }
            else if(GroupModeData.SelectedIndex == 2)
            {
                GroupCountdownData.Enabled = true;
            }
        }

        /// <summary>
        /// Cancelling the color dialog keeps the previous color, both the stored string and the
        /// preview.
        /// </summary>
        private void GroupColorData_MouseClick(object sender, MouseEventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                mGroupColor = dialog.Color.A.ToString() + "," + dialog.Color.R.ToString() + "," + dialog.Color.G.ToString() + "," + dialog.Color.B.ToString();
                GroupColorData.BackColor = System.Drawing.Color.FromArgb(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B);
            }
        }

        /// <summary>
        /// Replaces the built-in caption texts with translated ones when the form loads.
        /// </summary>
        private void SpeakingGroupAdd_Load(object sender, EventArgs e)
        {
            this.Text = LanguageSwitching.ObtainTranslation("添加组");
            GroupName.Text = LanguageSwitching.ObtainTranslation("组名称");
            GroupMode.Text = LanguageSwitching.ObtainTranslation("组模式");
            GroupCountdown.Text = LanguageSwitching.ObtainTranslation("组倒计时");
            GroupColor.Text = LanguageSwitching.ObtainTranslation("组颜色");
            Btn_OK.Text = LanguageSwitching.ObtainTranslation("确定");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.GroupName = new System.Windows.Forms.Label();
            this.GroupMode = new System.Windows.Forms.Label();
            this.GroupCountdown = new System.Windows.Forms.Label();
            this.GroupNameData = new System.Windows.Forms.MaskedTextBox();
            this.GroupCountdownData = new System.Windows.Forms.MaskedTextBox();
            this.GroupModeData = new System.Windows.Forms.ComboBox();
            this.Btn_OK = new System.Windows.Forms.Button();
            this.GroupColorData = new System.Windows.Forms.Label();
            this.GroupColor = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // GroupName
            // 
            this.GroupName.AutoSize = true;
            this.GroupName.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupName.Location = new System.Drawing.Point(16, 29);
            this.GroupName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.GroupName.Name = "GroupName";
            this.GroupName.Size = new System.Drawing.Size(52, 15);
            this.GroupName.TabIndex = 0;
            this.GroupName.Text = "组名称";
            // 
            // GroupMode
            // 
            this.GroupMode.AutoSize = true;
            this.GroupMode.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupMode.Location = new System.Drawing.Point(16, 85);
            this.GroupMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.GroupMode.Name = "GroupMode";
            this.GroupMode.Size = new System.Drawing.Size(52, 15);
            this.GroupMode.TabIndex = 1;
            this.GroupMode.Text = "组模式";
            // 
            // GroupCountdown
            // 
            this.GroupCountdown.AutoSize = true;
            this.GroupCountdown.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupCountdown.Location = new System.Drawing.Point(16, 139);
            this.GroupCountdown.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.GroupCountdown.Name = "GroupCountdown";
            this.GroupCountdown.Size = new System.Drawing.Size(67, 15);
            this.GroupCountdown.TabIndex = 2;
            this.GroupCountdown.Text = "组倒计时";
            // 
            // GroupNameData
            // 
            this.GroupNameData.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupNameData.Location = new System.Drawing.Point(207, 25);
            this.GroupNameData.Margin = new System.Windows.Forms.Padding(4);
            this.GroupNameData.Name = "GroupNameData";
            this.GroupNameData.Size = new System.Drawing.Size(223, 24);
            this.GroupNameData.TabIndex = 3;
            // 
            // GroupCountdownData
            // 
            this.GroupCountdownData.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupCountdownData.Location = new System.Drawing.Point(207, 128);
            this.GroupCountdownData.Margin = new System.Windows.Forms.Padding(4);
            this.GroupCountdownData.Name = "GroupCountdownData";
            this.GroupCountdownData.Size = new System.Drawing.Size(194, 24);
            this.GroupCountdownData.TabIndex = 4;
            // 
            // GroupModeData
            // 
            this.GroupModeData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GroupModeData.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupModeData.FormattingEnabled = true;
            this.GroupModeData.Location = new System.Drawing.Point(207, 75);
            this.GroupModeData.Margin = new System.Windows.Forms.Padding(4);
            this.GroupModeData.Name = "GroupModeData";
            this.GroupModeData.Size = new System.Drawing.Size(223, 23);
            this.GroupModeData.TabIndex = 5;
            this.GroupModeData.SelectedIndexChanged += new System.EventHandler(this.GroupModeData_SelectedIndexChanged);
            // 
            // Btn_OK
            // 
            this.Btn_OK.Location = new System.Drawing.Point(170, 229);
            this.Btn_OK.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.Size = new System.Drawing.Size(111, 39);
            this.Btn_OK.TabIndex = 6;
            this.Btn_OK.Text = "确定";
            this.Btn_OK.UseVisualStyleBackColor = true;
            this.Btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
            // 
            // GroupColorData
            // 
            this.GroupColorData.BackColor = System.Drawing.Color.IndianRed;
            this.GroupColorData.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupColorData.Location = new System.Drawing.Point(204, 175);
            this.GroupColorData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.GroupColorData.Name = "GroupColorData";
            this.GroupColorData.Size = new System.Drawing.Size(226, 28);
            this.GroupColorData.TabIndex = 17;
            this.GroupColorData.MouseClick += new System.Windows.Forms.MouseEventHandler(this.GroupColorData_MouseClick);
            // 
            // GroupColor
            // 
            this.GroupColor.AutoSize = true;
            this.GroupColor.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupColor.Location = new System.Drawing.Point(16, 188);
            this.GroupColor.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.GroupColor.Name = "GroupColor";
            this.GroupColor.Size = new System.Drawing.Size(52, 15);
            this.GroupColor.TabIndex = 16;
            this.GroupColor.Text = "组颜色";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(403, 133);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 15);
            this.label1.TabIndex = 18;
            this.label1.Text = "(s)";
            // 
            // SpeakingGroupAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(453, 281);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.GroupColorData);
            this.Controls.Add(this.GroupColor);
            this.Controls.Add(this.Btn_OK);
            this.Controls.Add(this.GroupModeData);
            this.Controls.Add(this.GroupCountdownData);
            this.Controls.Add(this.GroupNameData);
            this.Controls.Add(this.GroupCountdown);
            this.Controls.Add(this.GroupMode);
            this.Controls.Add(this.GroupName);
            this.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpeakingGroupAdd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加组";
            this.Load += new System.EventHandler(this.SpeakingGroupAdd_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
