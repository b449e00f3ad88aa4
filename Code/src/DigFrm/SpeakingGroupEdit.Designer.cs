namespace Code.DigFrm
{
    partial class SpeakingGroupEdit
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.Btn_OK = new System.Windows.Forms.Button();
            this.GroupModeData = new System.Windows.Forms.ComboBox();
            this.GroupCountdownData = new System.Windows.Forms.MaskedTextBox();
            this.GroupNameData = new System.Windows.Forms.MaskedTextBox();
            this.GroupCountdown = new System.Windows.Forms.Label();
            this.GroupMode = new System.Windows.Forms.Label();
            this.GroupName = new System.Windows.Forms.Label();
            this.GroupColor = new System.Windows.Forms.Label();
            this.GroupColorData = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Btn_OK
            // 
            this.Btn_OK.Location = new System.Drawing.Point(171, 227);
            this.Btn_OK.Margin = new System.Windows.Forms.Padding(4);
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.Size = new System.Drawing.Size(111, 39);
            this.Btn_OK.TabIndex = 13;
            this.Btn_OK.Text = "确定";
            this.Btn_OK.UseVisualStyleBackColor = true;
            this.Btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
            // 
            // GroupModeData
            // 
            this.GroupModeData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GroupModeData.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupModeData.FormattingEnabled = true;
            this.GroupModeData.Location = new System.Drawing.Point(208, 76);
            this.GroupModeData.Margin = new System.Windows.Forms.Padding(4);
            this.GroupModeData.Name = "GroupModeData";
            this.GroupModeData.Size = new System.Drawing.Size(223, 23);
            this.GroupModeData.TabIndex = 12;
            this.GroupModeData.SelectedIndexChanged += new System.EventHandler(this.GroupModeData_SelectedIndexChanged);
            // 
            // GroupCountdownData
            // 
            this.GroupCountdownData.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupCountdownData.Location = new System.Drawing.Point(208, 129);
            this.GroupCountdownData.Margin = new System.Windows.Forms.Padding(4);
            this.GroupCountdownData.Name = "GroupCountdownData";
            this.GroupCountdownData.Size = new System.Drawing.Size(195, 24);
            this.GroupCountdownData.TabIndex = 11;
            // 
            // GroupNameData
            // 
            this.GroupNameData.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupNameData.Location = new System.Drawing.Point(208, 26);
            this.GroupNameData.Margin = new System.Windows.Forms.Padding(4);
            this.GroupNameData.Name = "GroupNameData";
            this.GroupNameData.Size = new System.Drawing.Size(223, 24);
            this.GroupNameData.TabIndex = 10;
            // 
            // GroupCountdown
            // 
            this.GroupCountdown.AutoSize = true;
            this.GroupCountdown.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupCountdown.Location = new System.Drawing.Point(17, 140);
            this.GroupCountdown.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.GroupCountdown.Name = "GroupCountdown";
            this.GroupCountdown.Size = new System.Drawing.Size(67, 15);
            this.GroupCountdown.TabIndex = 9;
            this.GroupCountdown.Text = "组倒计时";
            // 
            // GroupMode
            // 
            this.GroupMode.AutoSize = true;
            this.GroupMode.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupMode.Location = new System.Drawing.Point(17, 86);
            this.GroupMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.GroupMode.Name = "GroupMode";
            this.GroupMode.Size = new System.Drawing.Size(52, 15);
            this.GroupMode.TabIndex = 8;
            this.GroupMode.Text = "组模式";
            // 
            // GroupName
            // 
            this.GroupName.AutoSize = true;
            this.GroupName.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupName.Location = new System.Drawing.Point(17, 30);
            this.GroupName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.GroupName.Name = "GroupName";
            this.GroupName.Size = new System.Drawing.Size(52, 15);
            this.GroupName.TabIndex = 7;
            this.GroupName.Text = "组名称";
            // 
            // GroupColor
            // 
            this.GroupColor.AutoSize = true;
            this.GroupColor.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupColor.Location = new System.Drawing.Point(17, 191);
            this.GroupColor.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.GroupColor.Name = "GroupColor";
            this.GroupColor.Size = new System.Drawing.Size(52, 15);
            this.GroupColor.TabIndex = 14;
            this.GroupColor.Text = "组颜色";
            // 
            // GroupColorData
            // 
            this.GroupColorData.BackColor = System.Drawing.Color.IndianRed;
            this.GroupColorData.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.GroupColorData.Location = new System.Drawing.Point(205, 178);
            this.GroupColorData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.GroupColorData.Name = "GroupColorData";
            this.GroupColorData.Size = new System.Drawing.Size(226, 28);
            this.GroupColorData.TabIndex = 15;
            this.GroupColorData.MouseClick += new System.Windows.Forms.MouseEventHandler(this.GroupColorData_MouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(405, 134);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 15);
            this.label1.TabIndex = 16;
            this.label1.Text = "(s)";
            // 
            // SpeakingGroupEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(453, 280);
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
            this.Name = "SpeakingGroupEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "编辑组";
            this.Load += new System.EventHandler(this.SpeakingGroupEdit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button Btn_OK;
        private System.Windows.Forms.ComboBox GroupModeData;
        private System.Windows.Forms.MaskedTextBox GroupCountdownData;
        private System.Windows.Forms.MaskedTextBox GroupNameData;
        private System.Windows.Forms.Label GroupCountdown;
        private System.Windows.Forms.Label GroupMode;
        private System.Windows.Forms.Label GroupName;
        private System.Windows.Forms.Label GroupColor;
        private System.Windows.Forms.Label GroupColorData;
        private System.Windows.Forms.Label label1;
    }
}
