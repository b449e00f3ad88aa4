namespace Code.DigFrm
{
    partial class UnitManagement
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnApplied = new System.Windows.Forms.Button();
            this.NationalList = new System.Windows.Forms.ComboBox();
            this.AvatarList = new System.Windows.Forms.ComboBox();
            this.UserName = new System.Windows.Forms.MaskedTextBox();
            this.UserMicID = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.BtnEdit = new System.Windows.Forms.Button();
            this.BtnCloseCurrentLogo = new System.Windows.Forms.Button();
            this.BtnClearName = new System.Windows.Forms.Button();
            this.BtnOpenCurrentLogo = new System.Windows.Forms.Button();
            this.btndefault = new System.Windows.Forms.Button();
            this.btnAllSelected = new System.Windows.Forms.Button();
            this.btnGlobal = new System.Windows.Forms.Button();
            this.BtnSynchronousName = new System.Windows.Forms.Button();
            this.CustomAvatar = new System.Windows.Forms.Button();
            this.CustomBack = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SelectedPreset = new System.Windows.Forms.Button();
            this.closeic_s = new System.Windows.Forms.Button();
            this.openic_s = new System.Windows.Forms.Button();
            this.ExitLogin_s = new System.Windows.Forms.Button();
            this.EnterLogin_s = new System.Windows.Forms.Button();
            this.DeleteSelectID = new System.Windows.Forms.Button();
            this.BtnAddUser = new System.Windows.Forms.Button();
            this.btnopenic = new System.Windows.Forms.Button();
            this.btncloseic = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.BtnLoginName = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.listView_UserData = new System.Windows.Forms.ListView();
            this.Selected_ID = new System.Windows.Forms.ColumnHeader();
            this.Column_ID = new System.Windows.Forms.ColumnHeader();
            this.Column_Name = new System.Windows.Forms.ColumnHeader();
            this.Column_Gender = new System.Windows.Forms.ColumnHeader();
            this.Column_PassWord = new System.Windows.Forms.ColumnHeader();
            this.Column_Position = new System.Windows.Forms.ColumnHeader();
            this.Column_Units = new System.Windows.Forms.ColumnHeader();
            this.Column_Sector = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnApplied);
            this.groupBox1.Controls.Add(this.NationalList);
            this.groupBox1.Controls.Add(this.AvatarList);
            this.groupBox1.Controls.Add(this.UserName);
            this.groupBox1.Controls.Add(this.UserMicID);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(799, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(404, 244);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "单元设置";
            // 
            // btnApplied
            // 
            this.btnApplied.Location = new System.Drawing.Point(270, 200);
            this.btnApplied.Name = "btnApplied";
            this.btnApplied.Size = new System.Drawing.Size(126, 37);
            this.btnApplied.TabIndex = 12;
            this.btnApplied.Text = "应用到设备";
            this.btnApplied.UseVisualStyleBackColor = true;
            this.btnApplied.Click += new System.EventHandler(this.btnApplied_Click);
            // 
            // NationalList
            // 
            this.NationalList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.NationalList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NationalList.FormattingEnabled = true;
            this.NationalList.Location = new System.Drawing.Point(270, 76);
            this.NationalList.Name = "NationalList";
            this.NationalList.Size = new System.Drawing.Size(90, 22);
            this.NationalList.TabIndex = 9;
            this.NationalList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.NationalList_DrawItem);
            this.NationalList.SelectedIndexChanged += new System.EventHandler(this.NationalList_SelectedIndexChanged);
            this.NationalList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NationalList_KeyDown);
            // 
            // AvatarList
            // 
            this.AvatarList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.AvatarList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AvatarList.FormattingEnabled = true;
            this.AvatarList.Location = new System.Drawing.Point(74, 76);
            this.AvatarList.Name = "AvatarList";
            this.AvatarList.Size = new System.Drawing.Size(90, 22);
            this.AvatarList.TabIndex = 8;
            this.AvatarList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.AvatarList_DrawItem);
            this.AvatarList.SelectedIndexChanged += new System.EventHandler(this.AvatarList_SelectedIndexChanged);
            // 
            // UserName
            // 
            this.UserName.Enabled = false;
            this.UserName.Location = new System.Drawing.Point(270, 40);
            this.UserName.Name = "UserName";
            this.UserName.Size = new System.Drawing.Size(90, 21);
            this.UserName.TabIndex = 6;
            // 
            // UserMicID
            // 
            this.UserMicID.Enabled = false;
            this.UserMicID.Location = new System.Drawing.Point(74, 40);
            this.UserMicID.Name = "UserMicID";
            this.UserMicID.Size = new System.Drawing.Size(90, 21);
            this.UserMicID.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 79);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "头像";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(208, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "姓名";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(208, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "国家";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ID";
            // 
            // BtnEdit
            // 
            this.BtnEdit.Location = new System.Drawing.Point(1290, 484);
            this.BtnEdit.Name = "BtnEdit";
            this.BtnEdit.Size = new System.Drawing.Size(126, 37);
            this.BtnEdit.TabIndex = 19;
            this.BtnEdit.Text = "编辑信息";
            this.BtnEdit.UseVisualStyleBackColor = true;
            this.BtnEdit.Click += new System.EventHandler(this.BtnEdit_Click);
            // 
            // BtnCloseCurrentLogo
            // 
            this.BtnCloseCurrentLogo.Location = new System.Drawing.Point(1422, 242);
            this.BtnCloseCurrentLogo.Name = "BtnCloseCurrentLogo";
            this.BtnCloseCurrentLogo.Size = new System.Drawing.Size(126, 37);
            this.BtnCloseCurrentLogo.TabIndex = 18;
            this.BtnCloseCurrentLogo.Text = "关闭登陆验证";
            this.BtnCloseCurrentLogo.UseVisualStyleBackColor = true;
            this.BtnCloseCurrentLogo.Click += new System.EventHandler(this.BtnCloseCurrentLogo_Click);
            // 
            // BtnClearName
            // 
            this.BtnClearName.Location = new System.Drawing.Point(138, 20);
            this.BtnClearName.Name = "BtnClearName";
            this.BtnClearName.Size = new System.Drawing.Size(126, 37);
            this.BtnClearName.TabIndex = 15;
            this.BtnClearName.Text = "清除姓名";
            this.BtnClearName.UseVisualStyleBackColor = true;
            this.BtnClearName.Click += new System.EventHandler(this.BtnClearName_Click);
            // 
            // BtnOpenCurrentLogo
            // 
            this.BtnOpenCurrentLogo.Location = new System.Drawing.Point(1290, 242);
            this.BtnOpenCurrentLogo.Name = "BtnOpenCurrentLogo";
            this.BtnOpenCurrentLogo.Size = new System.Drawing.Size(126, 37);
            this.BtnOpenCurrentLogo.TabIndex = 17;
            this.BtnOpenCurrentLogo.Text = "开启登陆验证";
            this.BtnOpenCurrentLogo.UseVisualStyleBackColor = true;
            this.BtnOpenCurrentLogo.Click += new System.EventHandler(this.BtnOpenCurrentLogo_Click);
            // 
            // btndefault
            // 
            this.btndefault.Location = new System.Drawing.Point(6, 20);
            this.btndefault.Name = "btndefault";
            this.btndefault.Size = new System.Drawing.Size(126, 37);
            this.btndefault.TabIndex = 13;
            this.btndefault.Text = "重置单元";
            this.btndefault.UseVisualStyleBackColor = true;
            this.btndefault.Click += new System.EventHandler(this.btndefault_Click);
            // 
            // btnAllSelected
            // 
            this.btnAllSelected.Location = new System.Drawing.Point(6, 20);
            this.btnAllSelected.Name = "btnAllSelected";
            this.btnAllSelected.Size = new System.Drawing.Size(126, 37);
            this.btnAllSelected.TabIndex = 15;
            this.btnAllSelected.Text = "全选/取消全选";
            this.btnAllSelected.UseVisualStyleBackColor = true;
            this.btnAllSelected.Click += new System.EventHandler(this.btnAllSelected_Click);
            // 
            // btnGlobal
            // 
            this.btnGlobal.Location = new System.Drawing.Point(272, 20);
            this.btnGlobal.Name = "btnGlobal";
            this.btnGlobal.Size = new System.Drawing.Size(126, 37);
            this.btnGlobal.TabIndex = 16;
            this.btnGlobal.Text = "全局设置";
            this.btnGlobal.UseVisualStyleBackColor = true;
            this.btnGlobal.Click += new System.EventHandler(this.btnGlobal_Click);
            // 
            // BtnSynchronousName
            // 
            this.BtnSynchronousName.Location = new System.Drawing.Point(138, 20);
            this.BtnSynchronousName.Name = "BtnSynchronousName";
            this.BtnSynchronousName.Size = new System.Drawing.Size(126, 37);
            this.BtnSynchronousName.TabIndex = 17;
            this.BtnSynchronousName.Text = "同步已选名字";
            this.BtnSynchronousName.UseVisualStyleBackColor = true;
            this.BtnSynchronousName.Click += new System.EventHandler(this.BtnSynchronousName_Click);
            // 
            // CustomAvatar
            // 
            this.CustomAvatar.Location = new System.Drawing.Point(6, 63);
            this.CustomAvatar.Name = "CustomAvatar";
            this.CustomAvatar.Size = new System.Drawing.Size(126, 37);
            this.CustomAvatar.TabIndex = 18;
            this.CustomAvatar.Text = "自定义头像";
            this.CustomAvatar.UseVisualStyleBackColor = true;
            this.CustomAvatar.Click += new System.EventHandler(this.CustomAvatar_Click);
            // 
            // CustomBack
            // 
            this.CustomBack.Location = new System.Drawing.Point(138, 63);
            this.CustomBack.Name = "CustomBack";
            this.CustomBack.Size = new System.Drawing.Size(126, 37);
            this.CustomBack.TabIndex = 19;
            this.CustomBack.Text = "自定义背景";
            this.CustomBack.UseVisualStyleBackColor = true;
            this.CustomBack.Click += new System.EventHandler(this.CustomBack_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.CustomBack);
            this.groupBox2.Controls.Add(this.btnAllSelected);
            this.groupBox2.Controls.Add(this.CustomAvatar);
            this.groupBox2.Controls.Add(this.btnGlobal);
            this.groupBox2.Controls.Add(this.BtnSynchronousName);
            this.groupBox2.Location = new System.Drawing.Point(799, 374);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(404, 109);
            this.groupBox2.TabIndex = 20;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "批量操作";
            // 
            // SelectedPreset
            // 
            this.SelectedPreset.Location = new System.Drawing.Point(1290, 343);
            this.SelectedPreset.Name = "SelectedPreset";
            this.SelectedPreset.Size = new System.Drawing.Size(126, 37);
            this.SelectedPreset.TabIndex = 26;
            this.SelectedPreset.Text = "同步已选预设名称";
            this.SelectedPreset.UseVisualStyleBackColor = true;
            this.SelectedPreset.Click += new System.EventHandler(this.SelectedPreset_Click);
            // 
            // closeic_s
            // 
            this.closeic_s.Location = new System.Drawing.Point(1422, 441);
            this.closeic_s.Name = "closeic_s";
            this.closeic_s.Size = new System.Drawing.Size(126, 37);
            this.closeic_s.TabIndex = 25;
            this.closeic_s.Text = "禁用已选IC卡";
            this.closeic_s.UseVisualStyleBackColor = true;
            this.closeic_s.Click += new System.EventHandler(this.closeic_s_Click);
            // 
            // openic_s
            // 
            this.openic_s.Location = new System.Drawing.Point(1290, 441);
            this.openic_s.Name = "openic_s";
            this.openic_s.Size = new System.Drawing.Size(126, 37);
            this.openic_s.TabIndex = 24;
            this.openic_s.Text = "恢复已选IC卡";
            this.openic_s.UseVisualStyleBackColor = true;
            this.openic_s.Click += new System.EventHandler(this.openic_s_Click);
            // 
            // ExitLogin_s
            // 
            this.ExitLogin_s.Location = new System.Drawing.Point(1422, 399);
            this.ExitLogin_s.Name = "ExitLogin_s";
            this.ExitLogin_s.Size = new System.Drawing.Size(126, 37);
            this.ExitLogin_s.TabIndex = 23;
            this.ExitLogin_s.Text = "关闭已选登陆验证";
            this.ExitLogin_s.UseVisualStyleBackColor = true;
            this.ExitLogin_s.Click += new System.EventHandler(this.ExitLogin_s_Click);
            // 
            // EnterLogin_s
            // 
            this.EnterLogin_s.Location = new System.Drawing.Point(1290, 397);
            this.EnterLogin_s.Name = "EnterLogin_s";
            this.EnterLogin_s.Size = new System.Drawing.Size(126, 37);
            this.EnterLogin_s.TabIndex = 22;
            this.EnterLogin_s.Text = "开启已选登陆验证";
            this.EnterLogin_s.UseVisualStyleBackColor = true;
            this.EnterLogin_s.Click += new System.EventHandler(this.EnterLogin_s_Click);
            // 
            // DeleteSelectID
            // 
            this.DeleteSelectID.Location = new System.Drawing.Point(1290, 570);
            this.DeleteSelectID.Name = "DeleteSelectID";
            this.DeleteSelectID.Size = new System.Drawing.Size(126, 37);
            this.DeleteSelectID.TabIndex = 21;
            this.DeleteSelectID.Text = "删除已选用户";
            this.DeleteSelectID.UseVisualStyleBackColor = true;
            this.DeleteSelectID.Click += new System.EventHandler(this.DeleteSelectID_Click);
            // 
            // BtnAddUser
            // 
            this.BtnAddUser.Location = new System.Drawing.Point(1290, 527);
            this.BtnAddUser.Name = "BtnAddUser";
            this.BtnAddUser.Size = new System.Drawing.Size(126, 37);
            this.BtnAddUser.TabIndex = 20;
            this.BtnAddUser.Text = "添加用户";
            this.BtnAddUser.UseVisualStyleBackColor = true;
            this.BtnAddUser.Click += new System.EventHandler(this.BtnAddUser_Click);
            // 
            // btnopenic
            // 
            this.btnopenic.Location = new System.Drawing.Point(1290, 285);
            this.btnopenic.Name = "btnopenic";
            this.btnopenic.Size = new System.Drawing.Size(126, 37);
            this.btnopenic.TabIndex = 20;
            this.btnopenic.Text = "恢复IC卡";
            this.btnopenic.UseVisualStyleBackColor = true;
            this.btnopenic.Click += new System.EventHandler(this.btnopenic_Click);
            // 
            // btncloseic
            // 
            this.btncloseic.Location = new System.Drawing.Point(1422, 285);
            this.btncloseic.Name = "btncloseic";
            this.btncloseic.Size = new System.Drawing.Size(126, 37);
            this.btncloseic.TabIndex = 21;
            this.btncloseic.Text = "禁用IC卡";
            this.btncloseic.UseVisualStyleBackColor = true;
            this.btncloseic.Click += new System.EventHandler(this.btncloseic_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btndefault);
            this.groupBox3.Controls.Add(this.BtnClearName);
            this.groupBox3.Location = new System.Drawing.Point(799, 256);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(404, 112);
            this.groupBox3.TabIndex = 22;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "单元控制";
            // 
            // BtnLoginName
            // 
            this.BtnLoginName.Location = new System.Drawing.Point(1424, 343);
            this.BtnLoginName.Name = "BtnLoginName";
            this.BtnLoginName.Size = new System.Drawing.Size(126, 37);
            this.BtnLoginName.TabIndex = 19;
            this.BtnLoginName.Text = "预设登陆名称";
            this.BtnLoginName.UseVisualStyleBackColor = true;
            this.BtnLoginName.Click += new System.EventHandler(this.BtnLoginName_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(799, 490);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(404, 36);
            this.progressBar1.TabIndex = 162;
            this.progressBar1.Value = 25;
            this.progressBar1.Visible = false;
            // 
            // listView_UserData
            // 
            this.listView_UserData.CheckBoxes = true;
            this.listView_UserData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Selected_ID,
            this.Column_ID,
            this.Column_Name,
            this.Column_Gender,
            this.Column_PassWord,
            this.Column_Position,
            this.Column_Units,
            this.Column_Sector});
            this.listView_UserData.FullRowSelect = true;
            this.listView_UserData.GridLines = true;
            this.listView_UserData.HideSelection = false;
            this.listView_UserData.Location = new System.Drawing.Point(7, 12);
            this.listView_UserData.Name = "listView_UserData";
            this.listView_UserData.Size = new System.Drawing.Size(786, 646);
            this.listView_UserData.TabIndex = 163;
            this.listView_UserData.UseCompatibleStateImageBehavior = false;
            this.listView_UserData.View = System.Windows.Forms.View.Details;
            this.listView_UserData.SelectedIndexChanged += new System.EventHandler(this.listView_UserData_SelectedIndexChanged);
            // 
            // Selected_ID
            // 
            this.Selected_ID.Text = "";
            this.Selected_ID.Width = 26;
            // 
            // Column_ID
            // 
            this.Column_ID.Text = "ID";
            this.Column_ID.Width = 38;
            // 
            // Column_Name
            // 
            this.Column_Name.Text = "姓名";
            this.Column_Name.Width = 116;
            // 
            // Column_Gender
            // 
            this.Column_Gender.Text = "性别";
            this.Column_Gender.Width = 116;
            // 
            // Column_PassWord
            // 
            this.Column_PassWord.Text = "密码";
            this.Column_PassWord.Width = 116;
            // 
            // Column_Position
            // 
            this.Column_Position.Text = "职务";
            this.Column_Position.Width = 116;
            // 
            // Column_Units
            // 
            this.Column_Units.Text = "单位";
            this.Column_Units.Width = 116;
            // 
            // Column_Sector
            // 
            this.Column_Sector.Text = "部门";
            this.Column_Sector.Width = 116;
            // 
            // UnitManagement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1212, 665);
            this.Controls.Add(this.BtnOpenCurrentLogo);
            this.Controls.Add(this.DeleteSelectID);
            this.Controls.Add(this.BtnLoginName);
            this.Controls.Add(this.BtnCloseCurrentLogo);
            this.Controls.Add(this.BtnAddUser);
            this.Controls.Add(this.SelectedPreset);
            this.Controls.Add(this.closeic_s);
            this.Controls.Add(this.listView_UserData);
            this.Controls.Add(this.BtnEdit);
            this.Controls.Add(this.openic_s);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.ExitLogin_s);
            this.Controls.Add(this.btncloseic);
            this.Controls.Add(this.EnterLogin_s);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnopenic);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnitManagement";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "触屏单元管理";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btndefault;
        private System.Windows.Forms.Button btnApplied;
        private System.Windows.Forms.ComboBox NationalList;
        private System.Windows.Forms.ComboBox AvatarList;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnAllSelected;
        private System.Windows.Forms.Button BtnClearName;
        private System.Windows.Forms.Button btnGlobal;
        private System.Windows.Forms.Button BtnSynchronousName;
        private System.Windows.Forms.Button CustomAvatar;
        private System.Windows.Forms.Button CustomBack;
        private System.Windows.Forms.MaskedTextBox UserName;
        private System.Windows.Forms.MaskedTextBox UserMicID;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button BtnOpenCurrentLogo;
        private System.Windows.Forms.Button BtnCloseCurrentLogo;
        private System.Windows.Forms.Button BtnEdit;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button DeleteSelectID;
        private System.Windows.Forms.Button BtnAddUser;
        private System.Windows.Forms.Button ExitLogin_s;
        private System.Windows.Forms.Button EnterLogin_s;
        private System.Windows.Forms.Button btncloseic;
        private System.Windows.Forms.Button btnopenic;
        private System.Windows.Forms.Button closeic_s;
        private System.Windows.Forms.Button openic_s;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button BtnLoginName;
        private System.Windows.Forms.Button SelectedPreset;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ListView listView_UserData;
        private System.Windows.Forms.ColumnHeader Selected_ID;
        private System.Windows.Forms.ColumnHeader Column_ID;
        private System.Windows.Forms.ColumnHeader Column_Name;
        private System.Windows.Forms.ColumnHeader Column_Gender;
        private System.Windows.Forms.ColumnHeader Column_PassWord;
        private System.Windows.Forms.ColumnHeader Column_Position;
        private System.Windows.Forms.ColumnHeader Column_Units;
        private System.Windows.Forms.ColumnHeader Column_Sector;
    }
}
