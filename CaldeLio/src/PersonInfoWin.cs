/*
 * Edits the attendee rows of the current meeting's database in a dialog, with the person list on
 * the left and one input box per column on the right. The constructor builds the field table
 * first, because InitializeComponent walks it to place each box; it then fills the combo choices
 * and loads the list. Selecting a row copies its values into the boxes. The ID box is enabled only
 * when no row is shown, and Save reads that flag to choose between adding and updating. After
 * every save or delete the database is written with insert_db and the whole list is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Code;
using Code.DataInfo;
using Code.Sqlite;

namespace CaldeLio
{
    /// <summary>
    /// 人员信息：当前会议的参会人员（TB_PERSON_INFO）。左边是人员列表，右边编辑选中的人员；
    /// 类型、性别等 17 项是下拉框，选项来自 Config.xml（Config/PersonInfo 的第一个子节点的属性，逗号分隔），
    /// 由“自定义列表”（SetComboBoxWin）编辑，关闭后 LoadComboBox 重新读入。
    /// </summary>
    public class PersonInfoWin : Form
    {
        //一项：标题、TB_PERSON_INFO 的列、Config.xml 的属性（null：文本框）
        private class Field
        {
            /// <summary>
            /// Caption is translated for the label, and Column is both the DataRow column that
            /// ShowPerson reads and the column name of the table that Save builds for an update.
            /// </summary>
            public string Caption;
            public string Column;
            /// <summary>
            /// LoadComboBox casts Box to ComboBox for every entry whose Attribute is set, so
            /// Attribute and the control type chosen in Add must stay in step.
            /// </summary>
            public string Attribute;
            public Control Box;
        }

        /// <summary>
        /// The order matters: the layout places the entries two per row in this order, gives the
        /// last one a row of its own, and the update table's columns follow it too.
        /// </summary>
        private readonly List<Field> fields = new List<Field>();
        private ListView listPersons;
        private Button btnNew;
        private Button btnSave;
        private Button btnDelete;
        private Button btnCustomList;
        /// <summary>
        /// Read once when the form is created, so the form keeps working on this meeting's database
        /// even if CurMeet changes while it is open.
        /// </summary>
        private DigSqlite db = RootNodeSingle.GetInstance().CurMeet.Sqlite;

        public PersonInfoWin()
        {
            // Every Add must run before InitializeComponent, which creates and positions a label
            // for each entry.
            Add("编号：", "ID", null);
            Add("姓名：", "name", null);
            Add("类型：", "type", "Type");
            Add("性别：", "sex", "Sex");
            Add("表决权重：", "vote_weight", null);
            Add("语言：", "language", "Language");
            Add("民族：", "nation", "Nation");
            Add("单位：", "company", "Unit");
            Add("部门：", "department", "Department");
            Add("职务：", "job", "Position");
            Add("党派：", "party", "Party");
            Add("代表团：", "delegation", "Delegation");
            Add("组别：", "group", "Group");
            Add("出生日期：", "brithday", null);
            Add("学历：", "education", "Education");
            Add("毕业院校：", "us_graduate", "School");
            Add("专业：", "major", "Specialty");
            Add("区域：", "region", "Area");
            Add("宗教：", "religion", "Religion");
            Add("证号：", "zhenghao", "CardNum");
            Add("尊称：", "zuncheng", "zuncheng");
            Add("简介：", "introduction", null);
            InitializeComponent();
            LanguageHelper.SetLang(LanguageHelper.LANG, this, this.GetType(), false);
            LoadComboBox();
            LoadPersons();
        }

        private void Add(string caption, string column, string attribute)
        {
            // An entry with an Attribute gets a ComboBox, which LoadComboBox fills later; an entry
            // without one gets a TextBox.
            Control box = attribute == null ? (Control)new TextBox() : new ComboBox();
            fields.Add(new Field { Caption = caption, Column = column, Attribute = attribute, Box = box });
        }

        private Control Box(string column)
        {
            // First throws InvalidOperationException when no entry has that column, so callers
            // must use a column name registered in the constructor.
            return fields.First(f => f.Column == column).Box;
        }

        /// <summary>
        /// 从 Config.xml 重新读入各下拉框的选项，保留框中已有的文字
        /// </summary>
        public void LoadComboBox()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Application.StartupPath + "\\Config.xml");
            // Expects a Config element with a PersonInfo child that has at least one child
            // element, and reads all option lists from that first child.
            XmlElement xe = (XmlElement)doc.SelectSingleNode("Config").SelectSingleNode("PersonInfo").FirstChild;
            foreach (Field f in fields.Where(f => f.Attribute != null))
            {
                ComboBox combo = (ComboBox)f.Box;
                // The text is saved and put back so a value already shown or typed survives the
                // refill, even if it is not among the new choices.
                string text = combo.Text;
                combo.Items.Clear();
                // A missing attribute gives an empty string and so no items, and
                // RemoveEmptyEntries drops blanks, so a value of "A,,B" gives the two items A and
                // B.
                combo.Items.AddRange(xe.GetAttribute(f.Attribute).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                combo.Text = text;
            }
        }

        //人员列表：编号、姓名、单位、职务
        private void LoadPersons()
        {
            listPersons.Items.Clear();
            // The rows are sorted numerically by ID, so IDs 2 and 10 are listed as 2 then 10, not
            // in string order.
            foreach (DataRow row in db.GetTableTB_PERSON_INFO("").Rows.Cast<DataRow>().OrderBy(r => Convert.ToInt32(r["ID"])))
            {
                ListViewItem item = new ListViewItem(row["ID"].ToString());
                item.SubItems.Add(row["name"].ToString());
                item.SubItems.Add(row["company"].ToString());
                item.SubItems.Add(row["job"].ToString());
                // The item keeps its DataRow so a selection can fill the editor without another
                // query.
                item.Tag = row;
                listPersons.Items.Add(item);
            }
            // After a reload nothing is selected, so the editor is cleared and returns to
            // new-person mode.
            ShowPerson(null);
        }

        private void ShowPerson(DataRow row)
        {
            foreach (Field f in fields)
            {
                // A null row blanks every box; otherwise every Column must exist in the table, or
                // the indexer throws.
                f.Box.Text = row == null ? "" : row[f.Column].ToString();
            }
            // The ID can be typed only for a new person; btnSave_Click treats this Enabled state
            // as its add-or-update switch.
            Box("ID").Enabled = row == null;
            btnDelete.Enabled = row != null;
        }

        private void listPersons_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Anything other than exactly one selected item, such as the moment a selection is
            // cleared, shows an empty editor in new mode.
            ShowPerson(listPersons.SelectedItems.Count == 1 ? (DataRow)listPersons.SelectedItems[0].Tag : null);
        }

        //新建：清空编辑区
        private void btnNew_Click(object sender, EventArgs e)
        {
            listPersons.SelectedItems.Clear();
            ShowPerson(null);
            // A new person gets a default vote weight of 1 after the boxes are cleared.
            Box("vote_weight").Text = "1";
        }

        //保存：新人员添加，已有人员更新
        private void btnSave_Click(object sender, EventArgs e)
        {
            int id, weight;
            // The ID must parse as an integer above zero, while the weight may be any integer. For
            // example, an ID of "0" or "abc" is rejected.
            if (!int.TryParse(Box("ID").Text, out id) || id <= 0 || !int.TryParse(Box("vote_weight").Text, out weight))
            {
                MessageBox.Show(LanguageSwitching.ObtainTranslation("信息格式错误，请检查格式后重试！"), "Tip");
                return;
            }
            if (Box("name").Text.Trim() == "")
            {
                MessageBox.Show(LanguageSwitching.ObtainTranslation("用户名不能为空!"), "Tip");
                return;
            }
            bool isNew = Box("ID").Enabled;
            // The duplicate check compares against the parsed number, so an ID typed as "007"
            // becomes 7 and clashes with an existing item "7".
            if (isNew && listPersons.Items.Cast<ListViewItem>().Any(i => i.Text == id.ToString()))
            {
                MessageBox.Show(LanguageSwitching.ObtainTranslation("ID已存在!"), "Tip");
                return;
            }
            // Every value is trimmed before it is stored.
            Func<string, string> v = column => Box(column).Text.Trim();
            if (isNew)
            {
                // AddPersonInfo takes its arguments in its own order, with type before name, which
                // differs from the order of the fields list.
                db.AddPersonInfo(id, v("type"), v("name"), v("sex"), weight, v("language"), v("nation"), v("company"),
                    v("department"), v("job"), v("party"), v("delegation"), v("group"), v("brithday"), v("education"),
                    v("us_graduate"), v("major"), v("region"), v("religion"), v("zhenghao"), v("zuncheng"), v("introduction"));
            }
            else
            {
                // The update passes a one-row table whose columns are the field columns in list
                // order, with every value as a trimmed string, the ID included.
                DataTable dt = new DataTable();
                foreach (Field f in fields)
                {
                    dt.Columns.Add(f.Column);
                }
                dt.Rows.Add(fields.Select(f => (object)v(f.Column)).ToArray());
                db.UpdatePersonInfo(0, dt);
            }
            db.insert_db();
            LoadPersons();
            // Setting Selected raises SelectedIndexChanged, which shows the saved row again and
            // locks its ID box.
            ListViewItem saved = listPersons.Items.Cast<ListViewItem>().First(i => i.Text == id.ToString());
            saved.Selected = true;
        }

        //删除选中的人员（及其照片）
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (listPersons.SelectedItems.Count != 1)
            {
                return;
            }
            // The ID to delete is parsed from the text of the selected item, which is the first
            // list column.
            db.DeleteOneData(int.Parse(listPersons.SelectedItems[0].Text));
            db.insert_db();
            LoadPersons();
        }

        //自定义列表
        private void btnCustomList_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the list editor closes, and the editor receives this form as
            // its argument.
            new SetComboBoxWin(this).ShowDialog(this);
        }

        /// <summary>
        /// Field i, except the last, goes to x = 375 + (i % 2) * 280 and y = 12 + (i / 2) * 30. The
        /// last field (index 21 of 22) moves to the next row at x 375, y 342, and the introduction
        /// box grows to 440×50. It therefore ends at 392, just above the buttons at 402.
        /// </summary>
        private void InitializeComponent()
        {
            this.listPersons = new ListView();
            this.btnNew = new Button();
            this.btnSave = new Button();
            this.btnDelete = new Button();
            this.btnCustomList = new Button();
            this.SuspendLayout();
            // listPersons
            this.listPersons.Columns.Add(LanguageSwitching.ObtainTranslation("ID"), 50);
            this.listPersons.Columns.Add(LanguageSwitching.ObtainTranslation("姓名"), 90);
            this.listPersons.Columns.Add(LanguageSwitching.ObtainTranslation("单位"), 100);
            this.listPersons.Columns.Add(LanguageSwitching.ObtainTranslation("职务"), 90);
            this.listPersons.FullRowSelect = true;
            this.listPersons.HideSelection = false;
            this.listPersons.Location = new Point(12, 12);
            this.listPersons.MultiSelect = false;
            this.listPersons.Size = new Size(350, 420);
            this.listPersons.View = View.Details;
            this.listPersons.SelectedIndexChanged += new EventHandler(this.listPersons_SelectedIndexChanged);
            this.Controls.Add(this.listPersons);
            //编辑区：两列，标题与输入框（下拉框可输入）；简介（最后一项）占一整行
            for (int i = 0; i < fields.Count; i++)
            {
                Field f = fields[i];
                int x = i == fields.Count - 1 ? 375 : 375 + (i % 2) * 280;
                int y = 12 + (i == fields.Count - 1 ? (i + 1) / 2 : i / 2) * 30;
                Label label = new Label();
                label.Text = LanguageSwitching.ObtainTranslation(f.Caption);
                label.Location = new Point(x, y + 3);
                label.Size = new Size(95, 20);
                label.TextAlign = ContentAlignment.MiddleRight;
                f.Box.Location = new Point(x + 100, y);
                f.Box.Size = new Size(160, 21);
                this.Controls.Add(label);
                this.Controls.Add(f.Box);
            }
            TextBox about = (TextBox)Box("introduction");
            about.Multiline = true;
            about.Size = new Size(440, 50);
            // btnNew
            this.btnNew.Location = new Point(375, 402);
            this.btnNew.Size = new Size(100, 30);
            this.btnNew.Click += new EventHandler(this.btnNew_Click);
            // btnSave
            this.btnSave.Location = new Point(485, 402);
            this.btnSave.Size = new Size(100, 30);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // btnDelete
            this.btnDelete.Location = new Point(595, 402);
            this.btnDelete.Size = new Size(100, 30);
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // btnCustomList
            this.btnCustomList.Location = new Point(705, 402);
            this.btnCustomList.Size = new Size(110, 30);
            this.btnCustomList.Click += new EventHandler(this.btnCustomList_Click);
            // PersonInfoWin
            this.ClientSize = new Size(930, 444);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCustomList);
            this.Font = new Font("Arial", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PersonInfoWin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = LanguageSwitching.ObtainTranslation("人员信息");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
