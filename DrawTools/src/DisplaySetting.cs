/*
 * Dialog for the speaking list's display options: show ID, show name, column count (1 to 10), and
 * title and content font sizes (1 to 199). The checkboxes and column count are read from and
 * written back to Code.Common directly. The font sizes live in the public fields t_fontsize and
 * data_fontsize, which the caller sets through InitParameters and reads back after the dialog
 * closes. Each combo box maps value N to index N-1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Code;

namespace DrawTools
{
    public class DisplaySetting : Form
    {
        public DisplaySetting()
        {
            this.InitializeComponent();
            this.ShowIcon = false;

            //初始化数据
            CheckShowID.Checked = Code.Common.SpeakingListSettingsData.IsShowID;
            CheckShowName.Checked = Code.Common.SpeakingListSettingsData.IsShowName;
            // A stored column count of 3 gives index 2, which is item "3". A count outside 1 to 10
            // makes the SelectedIndex setter throw.
            this.ShowColums.SelectedIndex = Code.Common.SpeakingListColumns - 1;
            // Fills both lists with "1" to "199", so index i holds size i+1.
            for (int i = 1; i < 200; i++)
            {
                this.TitleFontSize.Items.Add(i.ToString());
                this.DataFontSize.Items.Add(i.ToString());
            }

            this.InitLangage();
        }


        public int t_fontsize = 16;			//标题字体大小
        public int data_fontsize = 12;		//内容字体大小
        /// <summary>
        /// Call this after the constructor, once the size items exist. Sizes must be 1 to 199; for
        /// example, 16 selects index 15.
        /// </summary>
        public void InitParameters(int mTsize, int mDsize)
        {
            this.t_fontsize = mTsize;
            this.data_fontsize = mDsize;
            this.TitleFontSize.SelectedIndex = this.t_fontsize - 1;
            this.DataFontSize.SelectedIndex = this.data_fontsize - 1;
        }

        public void InitLangage()
        {
            this.Text = LanguageSwitching.ObtainTranslation("显示设置");
            CheckShowID.Text = LanguageSwitching.ObtainTranslation("显示ID");
            CheckShowName.Text = LanguageSwitching.ObtainTranslation("显示名字");
            BtnClose.Text = LanguageSwitching.ObtainTranslation("确定");
            labelShowColumns.Text = LanguageSwitching.ObtainTranslation("显示列数");
            label2.Text = LanguageSwitching.ObtainTranslation("标题字体大小");
            label3.Text = LanguageSwitching.ObtainTranslation("内容字体大小");
        }

        /// <summary>
        /// Values are saved only through this button; closing the dialog any other way writes
        /// nothing back. If no size is selected, SelectedIndex is -1 and the stored size becomes 0.
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            Code.Common.SpeakingListSettingsData.IsShowID = CheckShowID.Checked;
            Code.Common.SpeakingListSettingsData.IsShowName = CheckShowName.Checked;
            Code.Common.SpeakingListColumns = (ShowColums.SelectedIndex + 1);
            this.t_fontsize = this.TitleFontSize.SelectedIndex + 1;
            this.data_fontsize = this.DataFontSize.SelectedIndex + 1;
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;
        private CheckBox CheckShowID;
        private CheckBox CheckShowName;
        private Button BtnClose;
        private Label labelShowColumns;
        private ComboBox ShowColums;
        private ComboBox DataFontSize;
        private Label label3;
        private ComboBox TitleFontSize;
        private Label label2;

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
            this.CheckShowID = new System.Windows.Forms.CheckBox();
            this.CheckShowName = new System.Windows.Forms.CheckBox();
            this.BtnClose = new System.Windows.Forms.Button();
            this.labelShowColumns = new System.Windows.Forms.Label();
            this.ShowColums = new System.Windows.Forms.ComboBox();
            this.DataFontSize = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TitleFontSize = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // CheckShowID
            // 
            this.CheckShowID.AutoSize = true;
            this.CheckShowID.Checked = true;
            this.CheckShowID.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckShowID.Location = new System.Drawing.Point(42, 165);
            this.CheckShowID.Name = "CheckShowID";
            this.CheckShowID.Size = new System.Drawing.Size(60, 16);
            this.CheckShowID.TabIndex = 0;
            this.CheckShowID.Text = "显示ID";
            this.CheckShowID.UseVisualStyleBackColor = true;
            // 
            // CheckShowName
            // 
            this.CheckShowName.AutoSize = true;
            this.CheckShowName.Checked = true;
            this.CheckShowName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckShowName.Location = new System.Drawing.Point(218, 165);
            this.CheckShowName.Name = "CheckShowName";
            this.CheckShowName.Size = new System.Drawing.Size(72, 16);
            this.CheckShowName.TabIndex = 1;
            this.CheckShowName.Text = "显示名字";
            this.CheckShowName.UseVisualStyleBackColor = true;
            // 
            // BtnClose
            // 
            this.BtnClose.Location = new System.Drawing.Point(167, 234);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(95, 34);
            this.BtnClose.TabIndex = 2;
            this.BtnClose.Text = "确定";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // labelShowColumns
            // 
            this.labelShowColumns.AutoSize = true;
            this.labelShowColumns.Location = new System.Drawing.Point(40, 28);
            this.labelShowColumns.Name = "labelShowColumns";
            this.labelShowColumns.Size = new System.Drawing.Size(53, 12);
            this.labelShowColumns.TabIndex = 3;
            this.labelShowColumns.Text = "显示列数";
            // 
            // ShowColums
            // 
            this.ShowColums.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ShowColums.FormattingEnabled = true;
            this.ShowColums.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.ShowColums.Location = new System.Drawing.Point(218, 28);
            this.ShowColums.Name = "ShowColums";
            this.ShowColums.Size = new System.Drawing.Size(171, 20);
            this.ShowColums.TabIndex = 4;
            // 
            // DataFontSize
            // 
            this.DataFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DataFontSize.FormattingEnabled = true;
            this.DataFontSize.Location = new System.Drawing.Point(218, 117);
            this.DataFontSize.Name = "DataFontSize";
            this.DataFontSize.Size = new System.Drawing.Size(171, 20);
            this.DataFontSize.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(40, 117);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "内容字体大小";
            // 
            // TitleFontSize
            // 
            this.TitleFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TitleFontSize.FormattingEnabled = true;
            this.TitleFontSize.Location = new System.Drawing.Point(218, 73);
            this.TitleFontSize.Name = "TitleFontSize";
            this.TitleFontSize.Size = new System.Drawing.Size(171, 20);
            this.TitleFontSize.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(40, 73);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "标题字体大小";
            // 
            // DisplaySetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 280);
            this.Controls.Add(this.DataFontSize);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TitleFontSize);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ShowColums);
            this.Controls.Add(this.labelShowColumns);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.CheckShowName);
            this.Controls.Add(this.CheckShowID);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DisplaySetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "显示设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
