namespace Code.DigFrm
{
    partial class TouchScreenAdvancedSettings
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
            this.NationalList = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.ShowName = new System.Windows.Forms.RadioButton();
            this.HideName = new System.Windows.Forms.RadioButton();
            this.AvatarList = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // NationalList
            // 
            this.NationalList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.NationalList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NationalList.FormattingEnabled = true;
            this.NationalList.Location = new System.Drawing.Point(309, 15);
            this.NationalList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.NationalList.Name = "NationalList";
            this.NationalList.Size = new System.Drawing.Size(119, 25);
            this.NationalList.TabIndex = 13;
            this.NationalList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.NationalList_DrawItem);
            this.NationalList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NationalList_KeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 20);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 15);
            this.label5.TabIndex = 11;
            this.label5.Text = "头像";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(238, 18);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 15);
            this.label2.TabIndex = 10;
            this.label2.Text = "国家";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(172, 204);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(118, 32);
            this.button1.TabIndex = 14;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ShowName
            // 
            this.ShowName.AutoSize = true;
            this.ShowName.Checked = true;
            this.ShowName.Location = new System.Drawing.Point(78, 29);
            this.ShowName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ShowName.Name = "ShowName";
            this.ShowName.Size = new System.Drawing.Size(85, 19);
            this.ShowName.TabIndex = 15;
            this.ShowName.TabStop = true;
            this.ShowName.Text = "显示名字";
            this.ShowName.UseVisualStyleBackColor = true;
            this.ShowName.CheckedChanged += new System.EventHandler(this.ShowName_CheckedChanged);
            // 
            // HideName
            // 
            this.HideName.AutoSize = true;
            this.HideName.Location = new System.Drawing.Point(309, 29);
            this.HideName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.HideName.Name = "HideName";
            this.HideName.Size = new System.Drawing.Size(100, 19);
            this.HideName.TabIndex = 16;
            this.HideName.TabStop = true;
            this.HideName.Text = "不显示名字";
            this.HideName.UseVisualStyleBackColor = true;
            this.HideName.CheckedChanged += new System.EventHandler(this.HideName_CheckedChanged);
            // 
            // AvatarList
            // 
            this.AvatarList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.AvatarList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AvatarList.FormattingEnabled = true;
            this.AvatarList.Location = new System.Drawing.Point(78, 15);
            this.AvatarList.Margin = new System.Windows.Forms.Padding(4);
            this.AvatarList.Name = "AvatarList";
            this.AvatarList.Size = new System.Drawing.Size(119, 25);
            this.AvatarList.TabIndex = 12;
            this.AvatarList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.AvatarList_DrawItem);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.AvatarList);
            this.groupBox1.Controls.Add(this.NationalList);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(4, -4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(455, 137);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.HideName);
            this.groupBox2.Controls.Add(this.ShowName);
            this.groupBox2.Location = new System.Drawing.Point(4, 129);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(455, 68);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            // 
            // TouchScreenAdvancedSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 245);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox2);
            this.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TouchScreenAdvancedSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "全局设置";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ComboBox NationalList;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.RadioButton ShowName;
        private System.Windows.Forms.RadioButton HideName;
        private System.Windows.Forms.ComboBox AvatarList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
