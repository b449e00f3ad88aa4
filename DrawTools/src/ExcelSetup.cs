/*
 * Lets the user choose which worksheet and which column headings an Excel import reads, by editing
 * the static settings OfficeFileManage.sheetName and OfficeFileManage.excelColumnNames in place.
 * On Load the dialog copies the sheet name and each non-empty column slot into its text box and
 * ticks the matching box. Slots that are null or empty keep the designer's default text and tick
 * state. Clicking OK writes the values back. Because btnOK carries DialogResult.OK, the dialog
 * then closes with that result.
 */
using System;
using System.Windows.Forms;
using Excel;
using NetCommunicate;
using Code;
namespace DrawTools
{
    public class ExcelSetup : Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox textBoxID;
        private CheckBox checkBoxID;
        private CheckBox checkBoxName;
        private TextBox textBoxName;
        private CheckBox checkBoxPos;
        private TextBox textBoxPos;
        private CheckBox checkBox1;
        private TextBox textBox1;
        private CheckBox checkBox2;
        private TextBox textBox2;
        private CheckBox checkBox3;
        private TextBox textBox3;
        private CheckBox checkBox4;
        private TextBox textBox4;
        private CheckBox checkBox5;
        private TextBox textBox5;
        private CheckBox checkBoxAbout;
        private TextBox textBoxAbout;
        private TextBox textBoxSheetName;
        private Label label1;
        private Button btnOK;
        private Label label2;
        /// <summary>
        /// The language helper is called after InitializeComponent, so the controls already exist
        /// when it receives the form.
        /// </summary>
        public ExcelSetup()
        {
            this.InitializeComponent();
            LanguageHelper.SetLang(LanguageHelper.LANG, this, base.GetType(), false);
        }

        /// <summary>
        /// Reads nine slots by index, so excelColumnNames must hold at least nine entries or this
        /// throws. The slot order is ID, name, position, about, then custom 1 to 5, which differs
        /// from the on-screen column layout.
        /// </summary>
        private void ExcelSetup_Load(object sender, EventArgs e)
        {
            // The sheet name is copied unconditionally, so the designer's default sheet text is
            // always replaced here.
            this.textBoxSheetName.Text = OfficeFileManage.sheetName;
            if (OfficeFileManage.excelColumnNames[0] != null && OfficeFileManage.excelColumnNames[0].Length > 0)
            {
                this.textBoxID.Text = OfficeFileManage.excelColumnNames[0];
                this.checkBoxID.Checked = true;
            }
            if (OfficeFileManage.excelColumnNames[1] != null && OfficeFileManage.excelColumnNames[1].Length > 0)
            {
                this.textBoxName.Text = OfficeFileManage.excelColumnNames[1];
                this.checkBoxName.Checked = true;
            }
            if (OfficeFileManage.excelColumnNames[2] != null && OfficeFileManage.excelColumnNames[2].Length > 0)
            {
                this.textBoxPos.Text = OfficeFileManage.excelColumnNames[2];
                this.checkBoxPos.Checked = true;
            }
            if (OfficeFileManage.excelColumnNames[3] != null && OfficeFileManage.excelColumnNames[3].Length > 0)
            {
                this.textBoxAbout.Text = OfficeFileManage.excelColumnNames[3];
                this.checkBoxAbout.Checked = true;
            }
            // Slots 4 to 8 feed textBox1 to textBox5. An empty slot leaves that box in its
            // designer state rather than unticking it.
            if (OfficeFileManage.excelColumnNames[4] != null && OfficeFileManage.excelColumnNames[4].Length > 0)
            {
                this.textBox1.Text = OfficeFileManage.excelColumnNames[4];
                this.checkBox1.Checked = true;
            }
            if (OfficeFileManage.excelColumnNames[5] != null && OfficeFileManage.excelColumnNames[5].Length > 0)
            {
                this.textBox2.Text = OfficeFileManage.excelColumnNames[5];
                this.checkBox2.Checked = true;
            }
            if (OfficeFileManage.excelColumnNames[6] != null && OfficeFileManage.excelColumnNames[6].Length > 0)
            {
                this.textBox3.Text = OfficeFileManage.excelColumnNames[6];
                this.checkBox3.Checked = true;
            }
            if (OfficeFileManage.excelColumnNames[7] != null && OfficeFileManage.excelColumnNames[7].Length > 0)
            {
                this.textBox4.Text = OfficeFileManage.excelColumnNames[7];
                this.checkBox4.Checked = true;
            }
            if (OfficeFileManage.excelColumnNames[8] != null && OfficeFileManage.excelColumnNames[8].Length > 0)
            {
                this.textBox5.Text = OfficeFileManage.excelColumnNames[8];
                this.checkBox5.Checked = true;
            }
        }

        /// <summary>
        /// Writes the dialog back into the shared settings. For example, if the user enters "Staff"
        /// as the sheet name and ticks only checkBox1 among the custom boxes, sheetName becomes
        /// "Staff", slot 4 gets textBox1's text, and slots 5 to 8 become empty strings.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            OfficeFileManage.sheetName = this.textBoxSheetName.Text;
            // The four fixed boxes are disabled and start ticked, so these branches always run and
            // slots 0 to 3 always take the text box contents, even an empty one.
            if (this.checkBoxID.Checked)
            {
                OfficeFileManage.excelColumnNames[0] = this.textBoxID.Text;
            }
            if (this.checkBoxName.Checked)
            {
                OfficeFileManage.excelColumnNames[1] = this.textBoxName.Text;
            }
            if (this.checkBoxPos.Checked)
            {
                OfficeFileManage.excelColumnNames[2] = this.textBoxPos.Text;
            }
            if (this.checkBoxAbout.Checked)
            {
                OfficeFileManage.excelColumnNames[3] = this.textBoxAbout.Text;
            }
            // An unticked custom box clears its slot, so that column is no longer imported.
            if (this.checkBox1.Checked)
            {
                OfficeFileManage.excelColumnNames[4] = this.textBox1.Text;
            }
            else
            {
                OfficeFileManage.excelColumnNames[4] = string.Empty;
            }
            if (this.checkBox2.Checked)
            {
                OfficeFileManage.excelColumnNames[5] = this.textBox2.Text;
            }
            else
            {
                OfficeFileManage.excelColumnNames[5] = string.Empty;
            }
            if (this.checkBox3.Checked)
            {
                OfficeFileManage.excelColumnNames[6] = this.textBox3.Text;
            }
            else
            {
                OfficeFileManage.excelColumnNames[6] = string.Empty;
            }
            if (this.checkBox4.Checked)
            {
                OfficeFileManage.excelColumnNames[7] = this.textBox4.Text;
            }
            else
            {
                OfficeFileManage.excelColumnNames[7] = string.Empty;
            }
            if (this.checkBox5.Checked)
            {
                OfficeFileManage.excelColumnNames[8] = this.textBox5.Text;
            }
            else
            {
                OfficeFileManage.excelColumnNames[8] = string.Empty;
            }
        }

        /// <summary>
        /// Releases the designer container when the form is disposed explicitly, then lets the base
        /// form free its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// checkBox1 starts ticked with a default heading, while checkBox2 to checkBox5 start
        /// unticked and empty. Because Load leaves empty slots alone, a first OK stores that
        /// default heading in slot 4 unless the user unticks it.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxID = new TextBox();
            this.checkBoxID = new CheckBox();
            this.checkBoxName = new CheckBox();
            this.textBoxName = new TextBox();
            this.checkBoxPos = new CheckBox();
            this.textBoxPos = new TextBox();
            this.checkBox1 = new CheckBox();
            this.textBox1 = new TextBox();
            this.checkBox2 = new CheckBox();
            this.textBox2 = new TextBox();
            this.checkBox3 = new CheckBox();
            this.textBox3 = new TextBox();
            this.checkBox4 = new CheckBox();
            this.textBox4 = new TextBox();
            this.checkBox5 = new CheckBox();
            this.textBox5 = new TextBox();
            this.checkBoxAbout = new CheckBox();
            this.textBoxAbout = new TextBox();
            this.textBoxSheetName = new TextBox();
            this.label1 = new Label();
            this.btnOK = new Button();
            this.label2 = new Label();
            base.SuspendLayout();
            this.textBoxID.Location = new System.Drawing.Point(13, 147);
            this.textBoxID.Name = "textBoxID";
            this.textBoxID.Size = new System.Drawing.Size(100, 21);
            this.textBoxID.TabIndex = 0;
            this.textBoxID.Text = "ID";
            this.checkBoxID.AutoSize = true;
            this.checkBoxID.Checked = true;
            this.checkBoxID.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxID.Enabled = false;
            this.checkBoxID.Location = new System.Drawing.Point(119, 149);
            this.checkBoxID.Name = "checkBoxID";
            this.checkBoxID.Size = new System.Drawing.Size(36, 16);
            this.checkBoxID.TabIndex = 1;
            this.checkBoxID.Text = "ID";
            this.checkBoxID.UseVisualStyleBackColor = true;
            this.checkBoxName.AutoSize = true;
            this.checkBoxName.Checked = true;
            this.checkBoxName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxName.Enabled = false;
            this.checkBoxName.Location = new System.Drawing.Point(119, 176);
            this.checkBoxName.Name = "checkBoxName";
            this.checkBoxName.Size = new System.Drawing.Size(48, 16);
            this.checkBoxName.TabIndex = 3;
            this.checkBoxName.Text = "姓名";
            this.checkBoxName.UseVisualStyleBackColor = true;
            this.textBoxName.Location = new System.Drawing.Point(13, 174);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(100, 21);
            this.textBoxName.TabIndex = 2;
            this.textBoxName.Text = "姓名";
            this.checkBoxPos.AutoSize = true;
            this.checkBoxPos.Checked = true;
            this.checkBoxPos.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPos.Enabled = false;
            this.checkBoxPos.Location = new System.Drawing.Point(119, 203);
            this.checkBoxPos.Name = "checkBoxPos";
            this.checkBoxPos.Size = new System.Drawing.Size(48, 16);
            this.checkBoxPos.TabIndex = 5;
            this.checkBoxPos.Text = "职位";
            this.checkBoxPos.UseVisualStyleBackColor = true;
            this.textBoxPos.Location = new System.Drawing.Point(13, 201);
            this.textBoxPos.Name = "textBoxPos";
            this.textBoxPos.Size = new System.Drawing.Size(100, 21);
            this.textBoxPos.TabIndex = 4;
            this.textBoxPos.Text = "职位";
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(291, 149);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(66, 16);
            this.checkBox1.TabIndex = 7;
            this.checkBox1.Text = "自定义1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.textBox1.Location = new System.Drawing.Point(185, 147);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 21);
            this.textBox1.TabIndex = 6;
            this.textBox1.Text = "座位号";
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(291, 176);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(66, 16);
            this.checkBox2.TabIndex = 9;
            this.checkBox2.Text = "自定义2";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.textBox2.Location = new System.Drawing.Point(185, 174);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(100, 21);
            this.textBox2.TabIndex = 8;
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(291, 203);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(66, 16);
            this.checkBox3.TabIndex = 11;
            this.checkBox3.Text = "自定义3";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.textBox3.Location = new System.Drawing.Point(185, 201);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(100, 21);
            this.textBox3.TabIndex = 10;
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(291, 230);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(66, 16);
            this.checkBox4.TabIndex = 13;
            this.checkBox4.Text = "自定义4";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.textBox4.Location = new System.Drawing.Point(185, 228);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(100, 21);
            this.textBox4.TabIndex = 12;
            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(291, 257);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(66, 16);
            this.checkBox5.TabIndex = 15;
            this.checkBox5.Text = "自定义5";
            this.checkBox5.UseVisualStyleBackColor = true;
            this.textBox5.Location = new System.Drawing.Point(185, 255);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(100, 21);
            this.textBox5.TabIndex = 14;
            this.checkBoxAbout.AutoSize = true;
            this.checkBoxAbout.Checked = true;
            this.checkBoxAbout.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAbout.Enabled = false;
            this.checkBoxAbout.Location = new System.Drawing.Point(119, 229);
            this.checkBoxAbout.Name = "checkBoxAbout";
            this.checkBoxAbout.Size = new System.Drawing.Size(48, 16);
            this.checkBoxAbout.TabIndex = 17;
            this.checkBoxAbout.Text = "简介";
            this.checkBoxAbout.UseVisualStyleBackColor = true;
            this.textBoxAbout.Location = new System.Drawing.Point(13, 227);
            this.textBoxAbout.Name = "textBoxAbout";
            this.textBoxAbout.Size = new System.Drawing.Size(100, 21);
            this.textBoxAbout.TabIndex = 16;
            this.textBoxAbout.Text = "简介";
            this.textBoxSheetName.Location = new System.Drawing.Point(11, 30);
            this.textBoxSheetName.Name = "textBoxSheetName";
            this.textBoxSheetName.Size = new System.Drawing.Size(100, 21);
            this.textBoxSheetName.TabIndex = 18;
            this.textBoxSheetName.Text = "Sheet1";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 12);
            this.label1.TabIndex = 19;
            this.label1.Text = "填写Excel表的名字：";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(282, 296);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 20;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9f);
            this.label2.Location = new System.Drawing.Point(12, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(353, 60);
            this.label2.TabIndex = 21;
            this.label2.Text = "填写需要导入的资料在Excel表中的名称。前四项为必须导入项，\r\n\r\n您可以在编辑框中填入您在表中的命名方式。后五项为自定义导入\r\n\r\n项，您可以填写表中其他想要导入的项。";
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Arial", 9f);
            base.ClientSize = new System.Drawing.Size(370, 330);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.textBoxSheetName);
            base.Controls.Add(this.checkBoxAbout);
            base.Controls.Add(this.textBoxAbout);
            base.Controls.Add(this.checkBox5);
            base.Controls.Add(this.textBox5);
            base.Controls.Add(this.checkBox4);
            base.Controls.Add(this.textBox4);
            base.Controls.Add(this.checkBox3);
            base.Controls.Add(this.textBox3);
            base.Controls.Add(this.checkBox2);
            base.Controls.Add(this.textBox2);
            base.Controls.Add(this.checkBox1);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.checkBoxPos);
            base.Controls.Add(this.textBoxPos);
            base.Controls.Add(this.checkBoxName);
            base.Controls.Add(this.textBoxName);
            base.Controls.Add(this.checkBoxID);
            base.Controls.Add(this.textBoxID);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ExcelSetup";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ExcelSetup";
            base.Load += new EventHandler(this.ExcelSetup_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
