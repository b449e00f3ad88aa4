/*
 * Edits seventeen comma-separated value lists that are kept as attributes of the first child
 * element under Config/PersonInfo in Config.xml, in the startup folder. Clicking a list entry
 * shows that entry's attribute in the text box, one value per line. Clicking another entry first
 * writes any pending edit of the previous entry back to the file, turning line breaks into commas,
 * and then loads the new entry. The shown entry's index is remembered as a string in oldSelect,
 * and the isTextChanged flag decides whether a save is due. Closing the form saves a pending edit
 * the same way and asks the parent window to reload its combo boxes.
 */
using Code;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace CaldeLio
{
    public class SetComboBoxWin : Form
    {
        private ListBox listBox;
        private TextBox textBox;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Set only by the constructor that takes a window. The close handler calls LoadComboBox on
        /// it.
        /// </summary>
        private PersonInfoWin parentWin = null;
        /// <summary>
        /// Set by any key press or user edit in the text box and cleared after each save.
        /// </summary>
        private bool isTextChanged = false;
        /// <summary>
        /// Index of the entry currently shown in the text box, as a string such as "3", or null
        /// before the first load. It names the attribute that a save writes to.
        /// </summary>
        private string oldSelect = null;

        private System.ComponentModel.IContainer components = null;

        public SetComboBoxWin()
        {
            InitializeComponent();

            LanguageHelper.SetLang(LanguageHelper.LANG, this, this.GetType(), false);
        }

        public SetComboBoxWin(PersonInfoWin parentWin)
        {
            InitializeComponent();

            LanguageHelper.SetLang(LanguageHelper.LANG, this, this.GetType(), false);
            this.parentWin = parentWin;
        }

        /// <summary>
        /// Loading and saving are driven by mouse clicks on the list. A click that leaves nothing
        /// selected, or that lands on the entry already shown, returns before touching the file.
        /// </summary>
        private void listBox_MouseClick(object sender, MouseEventArgs e)
        {
            int select = listBox.SelectedIndex;
            string select_str = select.ToString();
            if (select < 0 || select_str == oldSelect)
                return;

            // The file is read again on every switch, so the save below and the load after it both
            // work on the current contents.
            string filename = Application.StartupPath + "\\Config.xml";
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);

            XmlNode xnode = doc.SelectSingleNode("Config").SelectSingleNode("PersonInfo").FirstChild;
            XmlElement xe = (XmlElement)xnode;

            //先接收原来的，再切换
            if (isTextChanged)
            {
                // The pending text belongs to oldSelect, not to the clicked entry, so it must be
                // written before the text box is overwritten below. For example, "Male\r\nFemale"
                // is stored as "Male,Female".
                string changed_text = textBox.Text;
                changed_text = changed_text.Replace("\r\n", ",");
                // If oldSelect is still null because text was typed before any entry was loaded,
                // no branch matches. The file is then saved unchanged and that text is discarded
                // when the box is cleared.
                if (oldSelect == "0")
                    xe.SetAttribute("Type", changed_text);

                else if (oldSelect == "1")
                    xe.SetAttribute("Sex", changed_text);
                else if (oldSelect == "2")
                    xe.SetAttribute("Language", changed_text);
                else if (oldSelect == "3")
                    xe.SetAttribute("Nation", changed_text);
                else if (oldSelect == "4")
                    xe.SetAttribute("Unit", changed_text);
                else if (oldSelect == "5")
                    xe.SetAttribute("Department", changed_text);

                else if (oldSelect == "6")
                    xe.SetAttribute("Position", changed_text);

                else if (oldSelect == "7")
                    xe.SetAttribute("Party", changed_text);

                else if (oldSelect == "8")
                    xe.SetAttribute("Delegation", changed_text);

                else if (oldSelect == "9")
                    xe.SetAttribute("Group", changed_text);
                else if (oldSelect == "10")
                    xe.SetAttribute("Education", changed_text);


                else if (oldSelect == "11")
                    xe.SetAttribute("School", changed_text);


                else if (oldSelect == "12")
                    xe.SetAttribute("Specialty", changed_text);


                else if (oldSelect == "13")
                    xe.SetAttribute("Area", changed_text);


                else if (oldSelect == "14")
                    xe.SetAttribute("Religion", changed_text);
                else if (oldSelect == "15")
                    xe.SetAttribute("CardNum", changed_text);
                else if (oldSelect == "16")
                    xe.SetAttribute("zuncheng", changed_text);


                doc.Save(filename);
                // The flag is cleared only after a save, so an edit made without switching entries
                // stays pending for the close handler.
                isTextChanged = false;
            }
            string text = null;
            // Setting Text from code leaves the box's Modified property false, so this line and
            // the load below do not raise the change flag through textBox_TextChanged.
            textBox.Text = "";

            // The index order here must match the item order in InitializeComponent. The attribute
            // names must match the ones used when saving.
            if (select_str == "0")
                text = xe.GetAttribute("Type");
            else if (select_str == "1")
                text = xe.GetAttribute("Sex");
            else if (select_str == "2")
                text = xe.GetAttribute("Language");
            else if (select_str == "3")
                text = xe.GetAttribute("Nation");
            else if (select_str == "4")
                text = xe.GetAttribute("Unit");
            else if (select_str == "5")
                text = xe.GetAttribute("Department");

            else if (select_str == "6")
                text = xe.GetAttribute("Position");

            else if (select_str == "7")
                text = xe.GetAttribute("Party");

            else if (select_str == "8")
                text = xe.GetAttribute("Delegation");

            else if (select_str == "9")
                text = xe.GetAttribute("Group");

            else if (select_str == "10")
                text = xe.GetAttribute("Education");


            else if (select_str == "11")
                text = xe.GetAttribute("School");


            else if (select_str == "12")
                text = xe.GetAttribute("Specialty");


            else if (select_str == "13")
                text = xe.GetAttribute("Area");


            else if (select_str == "14")
                text = xe.GetAttribute("Religion");
            else if (select_str == "15")
                text = xe.GetAttribute("CardNum");
            else if (select_str == "16")
                text = xe.GetAttribute("zuncheng");

            // XmlElement.GetAttribute returns an empty string for a missing attribute, so null
            // only means that no index matched. In that case oldSelect keeps its earlier value.
            if (text == null) return;
            string textstr = null;

            // Split always yields at least one part, so textstr ends with one extra line break
            // that Remove cuts off. For example, "Male,Female" becomes "Male\r\nFemale\r\n" and
            // then "Male\r\nFemale". An empty attribute gives an empty box.
            string[] a = text.Split(',');
            for (int i = 0; i < a.Length; i++)
            {
                textstr = textstr + a[i] + "\r\n";
            }
            textstr = textstr.Remove(textstr.Length - 2);

            textBox.Text = textstr;
            // Recorded only after the box holds the new text, so the next save targets this entry.
            oldSelect = select_str;

        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key, arrows included, marks the text as changed; user edits made without a key
            // press are caught in textBox_TextChanged.
            isTextChanged = true;
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // Modified is true only after edits the user makes, such as pasting with the mouse.
            // Text loaded from the file therefore does not count as a change.
            if (textBox.Modified)
                isTextChanged = true;
        }

        private void SetComboBoxWin_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The same save as in listBox_MouseClick, for an edit still pending when the form
            // closes. The attribute written is chosen by oldSelect.
            if (isTextChanged)
            {
                string filename = Application.StartupPath + "\\Config.xml";
                XmlDocument doc = new XmlDocument();
                doc.Load(filename);

                XmlNode xnode = doc.SelectSingleNode("Config").SelectSingleNode("PersonInfo").FirstChild;
                XmlElement xe = (XmlElement)xnode;

                string changed_text = textBox.Text;
                changed_text = changed_text.Replace("\r\n", ",");
                if (oldSelect == "0")
                    xe.SetAttribute("Type", changed_text);

                else if (oldSelect == "1")
                    xe.SetAttribute("Sex", changed_text);
                else if (oldSelect == "2")
                    xe.SetAttribute("Language", changed_text);
                else if (oldSelect == "3")
                    xe.SetAttribute("Nation", changed_text);
                else if (oldSelect == "4")
                    xe.SetAttribute("Unit", changed_text);
                else if (oldSelect == "5")
                    xe.SetAttribute("Department", changed_text);

                else if (oldSelect == "6")
                    xe.SetAttribute("Position", changed_text);

                else if (oldSelect == "7")
                    xe.SetAttribute("Party", changed_text);

                else if (oldSelect == "8")
                    xe.SetAttribute("Delegation", changed_text);

                else if (oldSelect == "9")
                    xe.SetAttribute("Group", changed_text);
                else if (oldSelect == "10")
                    xe.SetAttribute("Education", changed_text);


                else if (oldSelect == "11")
                    xe.SetAttribute("School", changed_text);


                else if (oldSelect == "12")
                    xe.SetAttribute("Specialty", changed_text);


                else if (oldSelect == "13")
                    xe.SetAttribute("Area", changed_text);


                else if (oldSelect == "14")
                    xe.SetAttribute("Religion", changed_text);
                else if (oldSelect == "15")
                    xe.SetAttribute("CardNum", changed_text);
                else if (oldSelect == "16")
                    xe.SetAttribute("zuncheng", changed_text);

                doc.Save(filename);
                isTextChanged = false;
            }
            // Runs even when nothing was saved, so the parent rebuilds its combo boxes from the
            // file on every close.
            parentWin.LoadComboBox();
        }

        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the split layout with the entry list on the left and the multiline editor on the
        /// right. The list items' positions 0 to 16 are the indexes mapped to attribute names in
        /// the click and close handlers, so reordering or adding items needs the same change in
        /// both handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBox = new System.Windows.Forms.ListBox();
            this.textBox = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBox
            // 
            this.listBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.listBox.FormattingEnabled = true;
            this.listBox.ItemHeight = 21;
            this.listBox.Items.AddRange(new object[] {
            "类型",
            "性别",
            "语言",
            "民族",
            "单位",
            "部门",
            "职务",
            "党派",
            "代表团",
            "组别",
            "学历",
            "毕业学校",
            "专业",
            "区域",
            "宗教",
            "证号",
            "尊称"});
            this.listBox.Location = new System.Drawing.Point(0, 0);
            this.listBox.Name = "listBox";
            this.listBox.Size = new System.Drawing.Size(168, 280);
            this.listBox.TabIndex = 0;
            this.listBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listBox_MouseClick);
            this.listBox.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // textBox
            // 
            this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(177, 280);
            this.textBox.TabIndex = 1;
            this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listBox);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.textBox);
            this.splitContainer1.Size = new System.Drawing.Size(357, 284);
            this.splitContainer1.SplitterDistance = 172;
            this.splitContainer1.TabIndex = 2;
            // 
            // SetComboBoxWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.ClientSize = new System.Drawing.Size(357, 284);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetComboBoxWin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自定义列表";
            this.TopMost = false;
            this.TopLevel = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SetComboBoxWin_FormClosed);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
