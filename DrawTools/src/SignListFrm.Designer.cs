namespace DrawTools
{
    partial class SignListFrm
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

        private void InitializeComponent()
        {
            this.listView_SignVote = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.HeaderName = new System.Windows.Forms.ColumnHeader();
            this.HeaderDate = new System.Windows.Forms.ColumnHeader();
            this.HeaderVoteMode = new System.Windows.Forms.ColumnHeader();
            this.buttonView = new System.Windows.Forms.Button();
            this.buttnOpenPath = new System.Windows.Forms.Button();
            this.buttonDel = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // listView_SignVote
            // 
            this.listView_SignVote.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.HeaderName,
            this.HeaderDate,
            this.HeaderVoteMode});
            this.listView_SignVote.Dock = System.Windows.Forms.DockStyle.Top;
            this.listView_SignVote.Font = new System.Drawing.Font("Arial", 11F);
            this.listView_SignVote.FullRowSelect = true;
            this.listView_SignVote.GridLines = true;
            this.listView_SignVote.HideSelection = false;
            this.listView_SignVote.Location = new System.Drawing.Point(0, 0);
            this.listView_SignVote.MultiSelect = false;
            this.listView_SignVote.Name = "listView_SignVote";
            this.listView_SignVote.Size = new System.Drawing.Size(697, 321);
            this.listView_SignVote.TabIndex = 0;
            this.listView_SignVote.UseCompatibleStateImageBehavior = false;
            this.listView_SignVote.View = System.Windows.Forms.View.Details;
            this.listView_SignVote.SelectedIndexChanged += new System.EventHandler(this.listView_SignVote_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "编号";
            this.columnHeader1.Width = 83;
            // 
            // HeaderName
            // 
            this.HeaderName.Text = "名称";
            this.HeaderName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.HeaderName.Width = 249;
            // 
            // HeaderDate
            // 
            this.HeaderDate.Text = "日期";
            this.HeaderDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.HeaderDate.Width = 223;
            // 
            // HeaderVoteMode
            // 
            this.HeaderVoteMode.Text = "表决模式";
            this.HeaderVoteMode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.HeaderVoteMode.Width = 166;
            // 
            // buttonView
            // 
            this.buttonView.Location = new System.Drawing.Point(36, 335);
            this.buttonView.Name = "buttonView";
            this.buttonView.Size = new System.Drawing.Size(115, 23);
            this.buttonView.TabIndex = 1;
            this.buttonView.Text = "查看详细";
            this.buttonView.UseVisualStyleBackColor = true;
            this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
            // 
            // buttnOpenPath
            // 
            this.buttnOpenPath.Location = new System.Drawing.Point(147, 256);
            this.buttnOpenPath.Name = "buttnOpenPath";
            this.buttnOpenPath.Size = new System.Drawing.Size(75, 23);
            this.buttnOpenPath.TabIndex = 2;
            this.buttnOpenPath.Text = "打开路径";
            this.buttnOpenPath.UseVisualStyleBackColor = true;
            this.buttnOpenPath.Visible = false;
            this.buttnOpenPath.Click += new System.EventHandler(this.buttnOpenPath_Click);
            // 
            // buttonDel
            // 
            this.buttonDel.Location = new System.Drawing.Point(408, 335);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new System.Drawing.Size(115, 23);
            this.buttonDel.TabIndex = 3;
            this.buttonDel.Text = "删除";
            this.buttonDel.UseVisualStyleBackColor = true;
            this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(546, 335);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(115, 23);
            this.buttonClear.TabIndex = 4;
            this.buttonClear.Text = "清空";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(272, 335);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(115, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "导出";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(171, 338);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(74, 19);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "导出所有";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // SignListFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(697, 374);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonDel);
            this.Controls.Add(this.buttnOpenPath);
            this.Controls.Add(this.buttonView);
            this.Controls.Add(this.listView_SignVote);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignListFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "表决清单";
            this.Load += new System.EventHandler(this.SignListFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ListView listView_SignVote;
        private System.Windows.Forms.ColumnHeader HeaderDate;
        private System.Windows.Forms.ColumnHeader HeaderVoteMode;
        private System.Windows.Forms.Button buttonView;
        private System.Windows.Forms.Button buttnOpenPath;
        private System.Windows.Forms.Button buttonDel;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ColumnHeader HeaderName;
        private System.Windows.Forms.CheckBox checkBox1;
    }
}
