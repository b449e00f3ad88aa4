/*
 * A modal title editor. Set TitleName before showing it, and read TitleName back after ShowDialog
 * returns OK. Enter triggers OK and Esc triggers Cancel.
 */
using System;
using System.Windows.Forms;

namespace Code
{
    /// <summary>
    /// 修改标题对话框：TitleName显示原标题，确定后返回新标题
    /// </summary>
    public class TitleEditFrm : Form
    {
        private TextBox textBoxTitle;
        private Button buttonOK;
        private Button buttonCancel;

        public TitleEditFrm()
        {
            InitializeComponent();
            // This runs after InitializeComponent so the localized texts replace the designer's
            // default captions.
            this.Text = LanguageHelper.get("b_dig_form_title_edit");
            this.buttonOK.Text = LanguageHelper.get("Global_Ok");
            this.buttonCancel.Text = LanguageHelper.get("Global_Cancel");
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string TitleName
        {
            get { return this.textBoxTitle.Text; }
            set { this.textBoxTitle.Text = value; }
        }

        private void InitializeComponent()
        {
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new System.Drawing.Point(12, 15);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(260, 21);
            this.textBoxTitle.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(116, 50);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 50);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取消";
            // 
            // TitleEditFrm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 87);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TitleEditFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "标题修改";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
