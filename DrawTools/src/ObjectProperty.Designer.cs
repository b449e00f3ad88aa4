namespace DrawTools
{
	// 在 ObjectProperty.cs 文件内有 ObjectProperty 的用户逻辑。
	internal partial class ObjectProperty : System.Windows.Forms.Form
	{
        // 要求进行控制设备设计器变量。
        private System.ComponentModel.IContainer components = null;
        #region  ---------------控件定义-----------------

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxID;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.CheckBox checkBoxTalk;
        private System.Windows.Forms.CheckBox checkBoxVote;
        private System.Windows.Forms.CheckBox checkBoxCheck;
        private System.Windows.Forms.CheckBox checkBLaunchSign;
        private System.Windows.Forms.CheckBox checkBLaunchVote;
        private System.Windows.Forms.CheckBox checkBoxForbiddenID;
        #endregion
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxID = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.checkBoxTalk = new System.Windows.Forms.CheckBox();
            this.checkBoxVote = new System.Windows.Forms.CheckBox();
            this.checkBoxCheck = new System.Windows.Forms.CheckBox();
            this.checkBLaunchSign = new System.Windows.Forms.CheckBox();
            this.checkBLaunchVote = new System.Windows.Forms.CheckBox();
            this.checkBoxForbiddenID = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ID:";
            // 
            // textBoxID
            // 
            this.textBoxID.Location = new System.Drawing.Point(41, 12);
            this.textBoxID.Name = "textBoxID";
            this.textBoxID.ReadOnly = true;
            this.textBoxID.Size = new System.Drawing.Size(75, 21);
            this.textBoxID.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(62, 159);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // checkBoxTalk
            // 
            this.checkBoxTalk.AutoSize = true;
            this.checkBoxTalk.Location = new System.Drawing.Point(41, 59);
            this.checkBoxTalk.Name = "checkBoxTalk";
            this.checkBoxTalk.Size = new System.Drawing.Size(72, 16);
            this.checkBoxTalk.TabIndex = 3;
            this.checkBoxTalk.Text = "禁止发言";
            this.checkBoxTalk.UseVisualStyleBackColor = true;
            // 
            // checkBoxVote
            // 
            this.checkBoxVote.AutoSize = true;
            this.checkBoxVote.Location = new System.Drawing.Point(41, 78);
            this.checkBoxVote.Name = "checkBoxVote";
            this.checkBoxVote.Size = new System.Drawing.Size(72, 16);
            this.checkBoxVote.TabIndex = 4;
            this.checkBoxVote.Text = "禁止投票";
            this.checkBoxVote.UseVisualStyleBackColor = true;
            // 
            // checkBoxCheck
            // 
            this.checkBoxCheck.AutoSize = true;
            this.checkBoxCheck.Location = new System.Drawing.Point(41, 97);
            this.checkBoxCheck.Name = "checkBoxCheck";
            this.checkBoxCheck.Size = new System.Drawing.Size(72, 16);
            this.checkBoxCheck.TabIndex = 6;
            this.checkBoxCheck.Text = "禁止签到";
            this.checkBoxCheck.UseVisualStyleBackColor = true;
            // 
            // checkBLaunchSign
            // 
            this.checkBLaunchSign.AutoSize = true;
            this.checkBLaunchSign.Location = new System.Drawing.Point(41, 116);
            this.checkBLaunchSign.Name = "checkBLaunchSign";
            this.checkBLaunchSign.Size = new System.Drawing.Size(96, 16);
            this.checkBLaunchSign.TabIndex = 7;
            this.checkBLaunchSign.Text = "禁止发起签到";
            this.checkBLaunchSign.UseVisualStyleBackColor = true;
            // 
            // checkBLaunchVote
            // 
            this.checkBLaunchVote.AutoSize = true;
            this.checkBLaunchVote.Location = new System.Drawing.Point(41, 137);
            this.checkBLaunchVote.Name = "checkBLaunchVote";
            this.checkBLaunchVote.Size = new System.Drawing.Size(96, 16);
            this.checkBLaunchVote.TabIndex = 8;
            this.checkBLaunchVote.Text = "禁止发起投票";
            this.checkBLaunchVote.UseVisualStyleBackColor = true;
            // 
            // checkBoxForbiddenID
            // 
            this.checkBoxForbiddenID.AutoSize = true;
            this.checkBoxForbiddenID.Location = new System.Drawing.Point(41, 39);
            this.checkBoxForbiddenID.Name = "checkBoxForbiddenID";
            this.checkBoxForbiddenID.Size = new System.Drawing.Size(60, 16);
            this.checkBoxForbiddenID.TabIndex = 9;
            this.checkBoxForbiddenID.Text = "禁止ID";
            this.checkBoxForbiddenID.UseVisualStyleBackColor = true;
            this.checkBoxForbiddenID.CheckedChanged += new System.EventHandler(this.checkBoxForbiddenID_CheckedChanged);
            // 
            // ObjectProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.ClientSize = new System.Drawing.Size(213, 192);
            this.Controls.Add(this.checkBoxForbiddenID);
            this.Controls.Add(this.checkBLaunchVote);
            this.Controls.Add(this.checkBLaunchSign);
            this.Controls.Add(this.checkBoxCheck);
            this.Controls.Add(this.checkBoxVote);
            this.Controls.Add(this.checkBoxTalk);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxID);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ObjectProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "权限";
            this.TopMost = false;
            this.TopLevel = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ObjectProperty_FormClosed);
            this.Load += new System.EventHandler(this.ObjectProperty_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
