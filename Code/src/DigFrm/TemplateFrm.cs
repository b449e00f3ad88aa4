/*
 * Template picker: the constructor lists a blank-meeting entry followed by one name per given
 * file, in list order, and selects the blank entry. OK or a double-click reports either
 * IsEmptyTemplate or the chosen file's full path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Code;

namespace Code.DigFrm
{
    /// <summary>
    /// 选择模板新建会议：列表第一项为空白会议，其余为 templates 文件夹中的模板文件。
    /// 确定后 IsEmptyTemplate 表示选了空白会议，否则 TemplateFilePath 为所选模板文件。
    /// </summary>
    public class TemplateFrm : Form
    {
        /// <summary>
        /// Same order as the list items after the first, so item i maps to file i - 1.
        /// </summary>
        private List<FileInfo> m_FileList;

        private ListBox listBoxTemplate;
        private Button buttonOK;
        private Button buttonCancel;

        public bool IsEmptyTemplate;
        public string TemplateFilePath;

        public TemplateFrm(List<System.IO.FileInfo> fileList)
        {
            InitializeComponent();
            this.Text = LanguageHelper.get("template_frm_title");
            this.buttonOK.Text = LanguageHelper.get("Global_Ok");
            this.buttonCancel.Text = LanguageHelper.get("Global_Cancel");

            m_FileList = fileList;
            this.listBoxTemplate.Items.Add(LanguageHelper.get("template_frm_empty_meeting"));
            foreach (FileInfo file in fileList)
            {
                this.listBoxTemplate.Items.Add(Path.GetFileNameWithoutExtension(file.Name));
            }
            this.listBoxTemplate.SelectedIndex = 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            int index = this.listBoxTemplate.SelectedIndex;
            // With no selection the dialog stays open.
            if (index < 0) return;
            IsEmptyTemplate = index == 0;
            // E.g. the third list item, index 2, gives the second file, m_FileList[1].
            TemplateFilePath = IsEmptyTemplate ? null : m_FileList[index - 1].FullName;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.listBoxTemplate = new System.Windows.Forms.ListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxTemplate
            // 
            this.listBoxTemplate.IntegralHeight = false;
            this.listBoxTemplate.Location = new System.Drawing.Point(12, 12);
            this.listBoxTemplate.Name = "listBoxTemplate";
            this.listBoxTemplate.Size = new System.Drawing.Size(300, 200);
            this.listBoxTemplate.TabIndex = 0;
            this.listBoxTemplate.DoubleClick += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(156, 222);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(237, 222);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取消";
            // 
            // TemplateFrm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(324, 259);
            this.Controls.Add(this.listBoxTemplate);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemplateFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
