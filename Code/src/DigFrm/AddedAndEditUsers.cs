/*
 * Dialog that adds or edits one person of the current meeting, driven by a single list of field
 * descriptors that lays out two columns of boxes, fills them from a UserInformationdetails and
 * reads them back on OK. SetWindowMode chooses add or edit, and InitEditData loads the person to
 * show. mRootNodeSingle must be set before OK is pressed, because saving uses its current meeting
 * database. On OK every box is parsed into a fresh object and checked for ID and name clashes
 * against TB_PERSON_INFO. It is then written with AddPersonInfo or UpdatePersonInfo, and the
 * touch-screen password is stored only in the in-memory unit list
 * Common.TouchScreenManagementData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Code;
using Code.Sqlite;

namespace Code.DigFrm
{
    /// <summary>
    /// 添加、编辑用户（触屏单元管理）：人员信息写入当前会议数据库的 TB_PERSON_INFO，
    /// 触屏密码只保存在 Common.TouchScreenManagementData 里
    /// </summary>
    public class AddedAndEditUsers : Form
    {
        /// <summary>
        /// 由打开者设置，用它的当前会议数据库
        /// </summary>
        public RootNodeSingle mRootNodeSingle;

        //0 添加，1 编辑
        private int mWindowMode = 0;

        //各项：标题、TB_PERSON_INFO 的列（密码为 null：不在数据库里）、取值、设值
        private class Field
        {
            /// <summary>
            /// InitializeComponent translates this caption to label the field's box.
            /// </summary>
            public string Caption;
            /// <summary>
            /// TB_PERSON_INFO column name; Box looks fields up by it, and the edit path builds its
            /// update table from every field whose column is not null.
            /// </summary>
            public string Column;
            /// <summary>
            /// Formats the value for the box; on save it also turns the parsed object back into
            /// strings for the update row.
            /// </summary>
            public Func<UserInformationdetails, string> Get;
            /// <summary>
            /// Parses the trimmed box text into the object; the ID and vote weight setters throw
            /// FormatException or OverflowException on bad text.
            /// </summary>
            public Action<UserInformationdetails, string> Set;
            public TextBox Box;
        }

        /// <summary>
        /// The order of entries sets both the on-screen order and the column order of the update
        /// table.
        /// </summary>
        private readonly List<Field> fields = new List<Field>();
        private Button btnOK;
        private Button btnCancel;

        public AddedAndEditUsers()
        {
            Add("编号：", "ID", u => u.mID.ToString(), (u, v) => u.mID = int.Parse(v));
            Add("姓名：", "name", u => u.mName, (u, v) => u.mName = v);
            Add("类型：", "type", u => u.mType, (u, v) => u.mType = v);
            Add("性别：", "sex", u => u.mSex, (u, v) => u.mSex = v);
            Add("表决权重：", "vote_weight", u => u.mVote_weight.ToString(), (u, v) => u.mVote_weight = int.Parse(v));
            Add("语言：", "language", u => u.mLanguage, (u, v) => u.mLanguage = v);
            Add("民族：", "nation", u => u.mNation, (u, v) => u.mNation = v);
            Add("单位：", "company", u => u.mCompany, (u, v) => u.mCompany = v);
            Add("部门：", "department", u => u.mDepartment, (u, v) => u.mDepartment = v);
            Add("职务：", "job", u => u.mJob, (u, v) => u.mJob = v);
            Add("党派：", "party", u => u.mParty, (u, v) => u.mParty = v);
            Add("代表团：", "delegation", u => u.mDelegation, (u, v) => u.mDelegation = v);
            Add("组别：", "group", u => u.mGroup, (u, v) => u.mGroup = v);
            Add("出生日期：", "brithday", u => u.mBrithday, (u, v) => u.mBrithday = v);
            Add("学历：", "education", u => u.mEducation, (u, v) => u.mEducation = v);
            Add("毕业院校：", "us_graduate", u => u.mUs_graduate, (u, v) => u.mUs_graduate = v);
            Add("专业：", "major", u => u.mMajor, (u, v) => u.mMajor = v);
            Add("区域：", "region", u => u.mRegion, (u, v) => u.mRegion = v);
            Add("宗教：", "religion", u => u.mReligion, (u, v) => u.mReligion = v);
            Add("证号：", "zhenghao", u => u.mZhenghao, (u, v) => u.mZhenghao = v);
            Add("尊称：", "zuncheng", u => u.mZuncheng, (u, v) => u.mZuncheng = v);
            // Password has no column, so it is left out of the update table and kept in the unit
            // list instead.
            Add("触屏密码：", null, u => u.mPassword, (u, v) => u.mPassword = v);
            Add("简介：", "introduction", u => u.mIntroduction, (u, v) => u.mIntroduction = v);
            // Runs after all Add calls, because it lays out one label and box per field and looks
            // up the introduction box.
            InitializeComponent();
            // Fills the boxes with whatever a new UserInformationdetails returns through each Get,
            // so a caller adding a user need not call InitEditData.
            InitEditData(new UserInformationdetails());
        }

        private void Add(string caption, string column, Func<UserInformationdetails, string> get, Action<UserInformationdetails, string> set)
        {
            fields.Add(new Field { Caption = caption, Column = column, Get = get, Set = set, Box = new TextBox() });
        }

        private TextBox Box(string column)
        {
            // First throws InvalidOperationException if no field has the column; passing null
            // would match the password field.
            return fields.First(f => f.Column == column).Box;
        }

        /// <summary>
        /// 0 添加用户，1 编辑用户（编号不可改）
        /// </summary>
        public void SetWindowMode(int mode)
        {
            mWindowMode = mode;
            this.Text = LanguageSwitching.ObtainTranslation(mode == 0 ? "添加用户" : "编辑用户");
            // In edit mode the ID identifies both the row and the unit being changed, so it is
            // locked.
            Box("ID").ReadOnly = mode == 1;
        }

        /// <summary>
        /// 显示要编辑的用户
        /// </summary>
        public void InitEditData(UserInformationdetails info)
        {
            foreach (Field f in fields)
            {
                f.Box.Text = f.Get(info);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            UserInformationdetails info = new UserInformationdetails();
            try
            {
                foreach (Field f in fields)
                {
                    // Setters run in list order, so a parse failure on the ID or vote weight stops
                    // the loop and leaves later fields unset.
                    f.Set(info, f.Box.Text.Trim());
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                // Zero makes the check below reject the input, which also covers an ID that parsed
                // when the vote weight did not, e.g. ID "7" with weight "abc".
                info.mID = 0;
            }
            //编号、表决权重须为整数，编号从 1 起
            if (info.mID <= 0)
            {
                // Also reached for an ID such as "-3", which parses but is not positive.
                MessageBox.Show(LanguageSwitching.ObtainTranslation("信息格式错误，请检查格式后重试！"), "Tip");
                return;
            }
            // The name was trimmed, so a name of only spaces is rejected here.
            if (info.mName == "")
            {
                MessageBox.Show(LanguageSwitching.ObtainTranslation("用户名不能为空!"), "Tip");
                return;
            }
            DigSqlite db = mRootNodeSingle.CurMeet.Sqlite;
            // All rows are read once and reused by both clash checks.
            DataRow[] persons = db.GetTableTB_PERSON_INFO("").Rows.Cast<DataRow>().ToArray();
            // Only a new user may not reuse an existing ID; in edit mode the row with this ID is
            // the one being updated.
            if (mWindowMode == 0 && persons.Any(r => Convert.ToInt32(r["ID"]) == info.mID))
            {
                MessageBox.Show(LanguageSwitching.ObtainTranslation("ID已存在!"), "Tip");
                return;
            }
            // Rows with the same ID are excluded so an edited user may keep its own name; e.g.
            // editing ID 5 named "A" passes, but another row with ID 6 named "A" blocks it.
            if (persons.Any(r => r["name"].ToString() == info.mName && Convert.ToInt32(r["ID"]) != info.mID))
            {
                MessageBox.Show(LanguageSwitching.ObtainTranslation("用户名称已存在!"), "Tip");
                return;
            }

            if (mWindowMode == 0)
            {
                db.AddPersonInfo(info.mID, info.mType, info.mName, info.mSex, info.mVote_weight, info.mLanguage, info.mNation,
                    info.mCompany, info.mDepartment, info.mJob, info.mParty, info.mDelegation, info.mGroup, info.mBrithday,
                    info.mEducation, info.mUs_graduate, info.mMajor, info.mRegion, info.mReligion, info.mZhenghao,
                    info.mZuncheng, info.mIntroduction);
            }
            else
            {
                // Builds a one-row table whose columns are the field columns in list order and
                // whose values are the Get strings, with the password left out.
                DataTable dt = new DataTable();
                foreach (Field f in fields.Where(f => f.Column != null))
                {
                    dt.Columns.Add(f.Column);
                }
                dt.Rows.Add(fields.Where(f => f.Column != null).Select(f => (object)f.Get(info)).ToArray());
                db.UpdatePersonInfo(0, dt);
            }
            // Runs after either the insert or the update.
            db.insert_db();

            //触屏密码留在内存的单元表里（重新读入时保留）
            TouchScreenManagement unit = Common.TouchScreenManagementData.Find(t => t.MicID == info.mID);
            // The password is keyed by unit ID, so a new unit entry is created when none has this
            // ID yet; an empty password box stores an empty string.
            if (unit == null)
            {
                unit = new TouchScreenManagement { MicID = info.mID };
                Common.TouchScreenManagementData.Add(unit);
            }
            unit.mPassword = info.mPassword;
            // Setting DialogResult closes a modally shown dialog; every failed check above returns
            // first and leaves it open.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Field i goes to column i % 2 and row i / 2, 310 pixels apart across and 30 down. For
        /// example, the introduction field, index 22, lands at x 12, y 345. Its box is widened to
        /// 470 and made 60 high, so its bottom is 405, the buttons sit at 420 and the client height
        /// is 465.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //两列：标题与输入框
            for (int i = 0; i < fields.Count; i++)
            {
                Field f = fields[i];
                int x = 12 + (i % 2) * 310;
                int y = 15 + (i / 2) * 30;
                Label label = new Label();
                label.Text = LanguageSwitching.ObtainTranslation(f.Caption);
                label.Location = new Point(x, y + 3);
                label.Size = new Size(135, 20);
                label.TextAlign = ContentAlignment.MiddleRight;
                f.Box.Location = new Point(x + 140, y);
                f.Box.Size = new Size(160, 21);
                this.Controls.Add(label);
                this.Controls.Add(f.Box);
            }
            //简介占整行
            TextBox about = Box("introduction");
            about.Multiline = true;
            about.Size = new Size(470, 60);
            int bottom = about.Bottom + 15;
            // btnOK
            this.btnOK.Location = new Point(422, bottom);
            this.btnOK.Size = new Size(90, 30);
            this.btnOK.Text = LanguageSwitching.ObtainTranslation("确定");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(522, bottom);
            this.btnCancel.Size = new Size(90, 30);
            this.btnCancel.Text = LanguageSwitching.ObtainTranslation("取消");
            // AddedAndEditUsers
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(632, bottom + 45);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Arial", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddedAndEditUsers";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = LanguageSwitching.ObtainTranslation("添加用户");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
