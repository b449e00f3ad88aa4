/*
 * A WinForms dialog that lists the touch-screen units in Common.TouchScreenManagementData as a
 * checkbox list view and turns button clicks into hex command strings appended to
 * Common.SendDataList. Selecting exactly one row loads that unit into the side panel (ID, name,
 * avatar and flag combo boxes, login and IC buttons), and InitializationState keeps the combo
 * handlers from writing back while that happens. Single-unit buttons build one command and queue
 * it at once. Batch buttons fill one of the static lists from the checked rows and start a
 * background task that hands entries out one at a time whenever the matching ByteBuffer flag is
 * true; the task stops when the list runs out, the connection drops, or the flag stays false for
 * at least five seconds. Add, edit and delete go through other dialogs or Common delegates, and
 * afterwards the grid is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Linq;
using NetCommunicate;

namespace Code.DigFrm
{
    public partial class UnitManagement : Form
    {
        /// <summary>
        /// Cell size of each avatar in AvatarListImage. The constructor makes each combo row 90 px
        /// tall, which leaves 14 px under the 76 px image, and AvatarList_DrawItem draws the label
        /// 12 px above the row bottom in that space.
        /// </summary>
        private int AvatarListImageWidth = 70;
        private int AvatarListImageHeight = 76;

        /// <summary>
        /// Flag cell size. Combo rows are 70 px tall and NationalList_DrawItem draws the flag 5 px
        /// down, so it ends at 51 px and the text, drawn 15 px above the bottom at 55 px, does not
        /// overlap it.
        /// </summary>
        private int NationalListImageWidth = 70;
        private int NationalListImageHeight = 46;

        /// <summary>
        /// Static, so every instance of this form shares the loaded images. InitDataList reads them
        /// from disk only when a list is empty or, for avatars, when its count no longer matches
        /// Common.AvatarImageClassData.
        /// </summary>
        public static ImageList NationalListImage = new ImageList();
        public static ImageList AvatarListImage = new ImageList();

        /// <summary>
        /// Pending commands for the batch name sync, also used by the batch reset. The list is
        /// static, so while it holds entries a batch is still running and both start handlers
        /// refuse to begin another one.
        /// </summary>
        public static List<string> ListofOnebyone = new List<string>();
        /// <summary>
        /// Pending preset-name commands built by SelectedPreset_Click and drained by its background
        /// task.
        /// </summary>
        public static List<string> ListSetLoginNmae = new List<string>();
        /// <summary>
        /// Unit ID strings waiting for the batch login-open. The close batch and the two IC batches
        /// below each have their own list and ByteBuffer flag, so batches of different kinds can
        /// run at the same time but two of the same kind cannot.
        /// </summary>
        public static List<string> ListOpenLoginID = new List<string>();
        public static List<string> ListCloseLoginID = new List<string>();
        public static List<string> ListOpenICID = new List<string>();
        public static List<string> ListCloseICID = new List<string>();

        /// <summary>
        /// Set by whoever opens this form. The add and edit dialogs receive it, and after an OK
        /// result its Reload_TouchScreenManagementData is called directly, so it must be set before
        /// those buttons are used.
        /// </summary>
        public RootNodeSingle mRootNodeSingle = null;

        //数据初始化状态
        bool InitializationState = false;

        /// <summary>
        /// Order matters here. InitDataList has to fill both combo boxes before their SelectedIndex
        /// is set to 0 further down, because setting an index on an empty combo throws.
        /// </summary>
        public UnitManagement()
        {
            InitializeComponent();
            LanguageHelper.SetLang(LanguageHelper.LANG, this, this.GetType(), false);
            InitializedGridList();
            InitDataList();
            // An empty ID box makes the avatar and flag change handlers return early, so setting
            // SelectedIndex below writes nothing into any unit's data.
            UserMicID.Text = "";
            UserName.Text = "";

            //功能开关
            btndefault.Enabled = false;
            // All single-unit controls start disabled. listView_UserData_SelectedIndexChanged
            // enables them once exactly one row is selected.
            btnApplied.Enabled = false;
            BtnClearName.Enabled = false;
            BtnOpenCurrentLogo.Enabled = false;
            BtnCloseCurrentLogo.Enabled = false;
            btnopenic.Enabled = false;
            btncloseic.Enabled = false;
            BtnEdit.Enabled = false;
            BtnLoginName.Enabled = false;

            //初始化下拉栏
            #region "ComboBox Initloader"
            AvatarList.Enabled = false;//先禁用组件的显示
            // These repeat the designer settings and add the row heights: 90 px for avatars and 70
            // px for flags, each taller than its image so the label fits.
            AvatarList.DropDownStyle = ComboBoxStyle.DropDownList;
            AvatarList.ItemHeight = 90;
            AvatarList.DrawMode = DrawMode.OwnerDrawFixed;
            //当对单个项进行可视设计时，确定单个项的高度
            AvatarList.IntegralHeight = false;
            //最大可输入字符数
            AvatarList.MaxLength = 3;
            //显示的下拉项数
            AvatarList.MaxDropDownItems = 3;
            AvatarList.SelectedIndex = 0;//设置第0个图片显示

            NationalList.Enabled = false;//先禁用组件的显示
            NationalList.DropDownStyle = ComboBoxStyle.DropDownList;
            NationalList.ItemHeight = 70;
            NationalList.DrawMode = DrawMode.OwnerDrawFixed;
            //当对单个项进行可视设计时，确定单个项的高度
            NationalList.IntegralHeight = false;
            //最大可输入字符数
            NationalList.MaxLength = 3;
            //显示的下拉项数
            NationalList.MaxDropDownItems = 3;
            NationalList.SelectedIndex = 0;//设置第0个图片显示
            #endregion
            // Runs last, so these translated captions replace whatever LanguageHelper.SetLang put
            // on the same controls.
            InitLangaue();
        }


        #region "Initialization dialog"
        //初始化表格数据
        public void InitializedGridList()
        {
            // Rebuilds the grid from scratch, which is why the add, edit and delete handlers can
            // simply call this again afterwards.
            listView_UserData.Items.Clear();
            // Zero width hides the password column, while each row still holds a password cell at
            // subitem 4.
            Column_PassWord.Width = 0;
            // The loop bound starts at the entry count and is raised inside the loop to the
            // largest MicID seen. The for condition is re-read on every pass, so rows come out in
            // ascending MicID order. Example: IDs 5, 2 and 40 give a starting bound of 3; the
            // first pass raises it to 40, and the rows appear as 2, 5, 40.
            int MaxMicID = Common.TouchScreenManagementData.Count;
            for (int i = 0; i <= MaxMicID; i++)
            {

                // Every pass scans all entries, so the work grows with the largest ID times the
                // entry count. Entries that share an ID each get their own row, and an entry with
                // a negative ID never gets one.
                foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
                {
                    if (mOne.MicID > MaxMicID)
                    {
                        MaxMicID = mOne.MicID;
                    }
                    if (mOne.MicID == i)
                    {
                        // The subitem order is fixed: text 0 is the empty checkbox cell, then 1
                        // MicID, 2 name, 3 gender, 4 password, 5 position, 6 units, 7 sector.
                        // Other handlers read the unit ID from SubItems[1].
                        ListViewItem listLiewItem = new ListViewItem();
                        listLiewItem.Text = "";
                        listLiewItem.SubItems.Add(mOne.MicID.ToString());
                        listLiewItem.SubItems.Add(mOne.MicName);
                        listLiewItem.SubItems.Add(mOne.Gender);

                        // An empty password is replaced in the shared entry itself, not only in
                        // this row.
                        if (mOne.mPassword == "")
                        {
                            mOne.mPassword = "123456";
                        }

                        // Only the value 123456 is shown as it is; any other password appears as
                        // six asterisks.
                        if(mOne.mPassword == "123456")
                        {
                            listLiewItem.SubItems.Add(mOne.mPassword);
                        }
                        else
                        {
                            listLiewItem.SubItems.Add("******");
                        }

                        listLiewItem.SubItems.Add(mOne.mPosition);
                        listLiewItem.SubItems.Add(mOne.mUnits);
                        listLiewItem.SubItems.Add(mOne.mSector);
                        listView_UserData.Items.Add(listLiewItem);
                    }
                }
            }
        }
        /// <summary>
        /// Sets each caption by passing its Chinese source text to
        /// LanguageSwitching.ObtainTranslation.
        /// </summary>
        private void InitLangaue()
        {
            // 设置窗体语言

            this.Text = LanguageSwitching.ObtainTranslation("触屏单元管理");

            // 初始化界面语言
            Column_ID.Text = LanguageSwitching.ObtainTranslation("ID");
            Column_Name.Text = LanguageSwitching.ObtainTranslation("姓名");
            Column_Gender.Text = LanguageSwitching.ObtainTranslation("性别");
            Column_PassWord.Text = LanguageSwitching.ObtainTranslation("密码");
            Column_Position.Text = LanguageSwitching.ObtainTranslation("职务");
            Column_Units.Text = LanguageSwitching.ObtainTranslation("单位");
            Column_Sector.Text = LanguageSwitching.ObtainTranslation("部门");

            groupBox1.Text = LanguageSwitching.ObtainTranslation("人员信息");
            label1.Text = LanguageSwitching.ObtainTranslation("ID");
            label5.Text = LanguageSwitching.ObtainTranslation("头像");
            label2.Text = LanguageSwitching.ObtainTranslation("国家");
            label3.Text = LanguageSwitching.ObtainTranslation("姓名");

            BtnClearName.Text = LanguageSwitching.ObtainTranslation("清除姓名");
            btndefault.Text = LanguageSwitching.ObtainTranslation("重置");
            btnApplied.Text = LanguageSwitching.ObtainTranslation("应用");
            btnGlobal.Text = LanguageSwitching.ObtainTranslation("全局设置");
            btnAllSelected.Text = LanguageSwitching.ObtainTranslation("全选");
            BtnSynchronousName.Text = LanguageSwitching.ObtainTranslation("同步已选名字");

            CustomAvatar.Text = LanguageSwitching.ObtainTranslation("自定义头像");
            CustomBack.Text = LanguageSwitching.ObtainTranslation("自定义背景");
            BtnOpenCurrentLogo.Text = LanguageSwitching.ObtainTranslation("开启登陆验证");
            BtnCloseCurrentLogo.Text = LanguageSwitching.ObtainTranslation("关闭登陆验证");
            btnopenic.Text = LanguageSwitching.ObtainTranslation("恢复IC卡");
            btncloseic.Text = LanguageSwitching.ObtainTranslation("禁用IC卡");
            BtnLoginName.Text = LanguageSwitching.ObtainTranslation("预设登陆名称");
            BtnEdit.Text = LanguageSwitching.ObtainTranslation("编辑信息");

            groupBox3.Text = LanguageSwitching.ObtainTranslation("单元控制");
            groupBox2.Text = LanguageSwitching.ObtainTranslation("批量控制");
            SelectedPreset.Text = LanguageSwitching.ObtainTranslation("同步已选预设名称");
            EnterLogin_s.Text = LanguageSwitching.ObtainTranslation("开启已选登陆验证");
            ExitLogin_s.Text = LanguageSwitching.ObtainTranslation("关闭已选登陆验证");
            openic_s.Text = LanguageSwitching.ObtainTranslation("恢复已选IC卡");
            closeic_s.Text = LanguageSwitching.ObtainTranslation("禁用已选IC卡");
            BtnAddUser.Text = LanguageSwitching.ObtainTranslation("添加用户");
            DeleteSelectID.Text = LanguageSwitching.ObtainTranslation("删除已选用户");
        }

        //初始化下拉图标显示
        private void InitDataList()
        {


            // The avatar list is rebuilt only when its image count differs from
            // Common.AvatarImageClassData. Since this method runs only from the constructor, new
            // entries in that data show up the next time the form is created.
            if (AvatarListImage.Images.Count != Common.AvatarImageClassData.Count)
            {
                AvatarListImage.Images.Clear();
                // ImageSize is set before any image is added, so every avatar is stored at 70 by
                // 76.
                AvatarListImage.ImageSize = new System.Drawing.Size(AvatarListImageWidth, AvatarListImageHeight);

                foreach (AvatarImageClass mOne in Common.AvatarImageClassData)
                {
                    // Files come from the Built-in-avatar folder under the startup path.
                    // Image.FromFile throws if a file is missing, and that aborts the form's
                    // constructor.
                    string ResFileName = System.Windows.Forms.Application.StartupPath + "\\Built-in-avatar\\" + mOne.ImageName;
                    AvatarListImage.Images.Add(System.Drawing.Image.FromFile(ResFileName));
                }
            }

            // The static flag list is filled only while it is empty, so the files are read once
            // for each time the application runs.
            if (NationalListImage.Images.Count <= 0)
            {
                NationalListImage.Images.Clear();
                NationalListImage.ImageSize = new System.Drawing.Size(NationalListImageWidth, NationalListImageHeight);

                // There are 207 files, named 99.jpg through 305.jpg. Image index i therefore
                // belongs to file 99 + i, which lines up with the combo items added below.
                for (int i = 99; i <= 305; i++)
                {
                    string ResFileName = System.Windows.Forms.Application.StartupPath + "\\Built-in-national-flag\\" + string.Format("{0}.jpg", i);
                    NationalListImage.Images.Add(System.Drawing.Image.FromFile(ResFileName));
                }
            }


            // Nine avatar items, 0 to 8. The item text is the avatar number that is stored and
            // sent, and the item index also picks the image in AvatarList_DrawItem.
            for (int i = 0; i <= 8; i++)
            {
                AvatarList.Items.Add(i.ToString());
            }

            // The items are the strings 99 to 305, so index i holds 99 + i. A unit's stored nation
            // is the item value minus 98, which ranges from 1 to 207.
            for (int i = 99; i <= 305; i++)
            {
                NationalList.Items.Add(i.ToString());
            }
        }

        //表格选中行变化
        private void listView_UserData_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Zero or several selected rows clear the panel and disable it, because its controls
            // can describe only one unit.
            if (listView_UserData.SelectedItems.Count == 0 || listView_UserData.SelectedItems.Count > 1)
            {
                UserMicID.Text = "";
                UserName.Text = "";

                AvatarList.Enabled = false;
                NationalList.Enabled = false;
                btndefault.Enabled = false;
                btnApplied.Enabled = false;
                BtnClearName.Enabled = false;
                BtnOpenCurrentLogo.Enabled = false;
                BtnCloseCurrentLogo.Enabled = false;
                btnopenic.Enabled = false;
                btncloseic.Enabled = false;
                BtnEdit.Enabled = false;
                BtnLoginName.Enabled = false;
                return;
            }

            // The ID comes from the second column, which holds the MicID.
            string MicID = listView_UserData.SelectedItems[0].SubItems[1].Text;
            AvatarList.Enabled = true;
            NationalList.Enabled = true;
            btndefault.Enabled = true;
            btnApplied.Enabled = true;
            BtnClearName.Enabled = true;
            BtnOpenCurrentLogo.Enabled = true;
            BtnCloseCurrentLogo.Enabled = true;
            btnopenic.Enabled = true;
            btncloseic.Enabled = true;
            BtnEdit.Enabled = true;

            BtnLoginName.Enabled = true;

            // While this is set, the avatar and flag change handlers return at once, so the
            // SelectedIndex changes made below do not write back into the data or move the entry.
            InitializationState = true;//关闭事件响应

            // There is no break, so if several entries share this ID the last one decides what the
            // panel shows.
            foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
            {

                if (mOne.MicID.ToString() == MicID)
                {
                    UserMicID.Text = mOne.MicID.ToString();
                    UserName.Text = mOne.MicName;
                    // LoginSwitch 1 leaves only the close button active, and any other value
                    // leaves only the open button active. ICSwitch below works the same way for
                    // the IC buttons.
                    if (mOne.LoginSwitch == 1)
                    {
                        BtnOpenCurrentLogo.Enabled = false;
                        BtnCloseCurrentLogo.Enabled = true;
                    }
                    else
                    {
                        BtnOpenCurrentLogo.Enabled = true;
                        BtnCloseCurrentLogo.Enabled = false;
                    }


                    if (mOne.ICSwitch == 1)
                    {
                        btnopenic.Enabled = false;
                        btncloseic.Enabled = true;
                    }
                    else
                    {
                        btnopenic.Enabled = true;
                        btncloseic.Enabled = false;
                    }
                    #region "初始化图片"
                    // Falls back to index 0 when the stored avatar number has no matching item.
                    AvatarList.SelectedIndex = 0;
                    for (int i = 0; i < AvatarList.Items.Count; i++)
                    {
                        if (AvatarList.Items[i].ToString() == mOne.MicAvatar.ToString())
                        {
                            AvatarList.SelectedIndex = i;
                            break;
                        }
                    }

                    // Resetting first means a nation with no matching item shows item 99 rather
                    // than the previous unit's flag.
                    NationalList.SelectedIndex = 0;
                    for (int i = 0; i < NationalList.Items.Count; i++)
                    {
                        // The stored nation plus 98 gives the item text. For example, a stored 40
                        // looks for 138, found at index 39 and shown as "40 China". A stored 0
                        // looks for 98, finds nothing, and leaves index 0.
                        if (NationalList.Items[i].ToString() == (mOne.MicNation + 98).ToString())
                        {
                            NationalList.SelectedIndex = i;
                            break;
                        }
                    }
                    #endregion
                }
            }

            // Cleared again so that changes the user makes in the combo boxes from here on are
            // written back.
            InitializationState = false;//打开事件响应
        }
        #endregion

        //下拉控制栏
        private void AvatarList_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Nothing is drawn for a negative index, which WinForms passes when there is no item
            // to draw.
            if (e.Index < 0)
                return;
            ComboBox cmb = sender as ComboBox;
            if (cmb == null)
                return;
            // Only AvatarList is drawn by this handler; any other sender returns without drawing.
            if (cmb != AvatarList)
                return;

            Graphics g = e.Graphics;
            Rectangle r = e.Bounds;
            Size iconSize = AvatarListImage.ImageSize;

            // CompareTo on the enum is 0 only when the state is exactly NoAccelerator plus
            // NoFocusRect. That case gets a light blue fill; any other combination, including one
            // with extra flags, gets white. Both branches draw the same image and label.
            if (e.State.CompareTo(DrawItemState.NoAccelerator | DrawItemState.NoFocusRect) == 0)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.LightBlue), r);
                // The image index equals the item index, so the items and AvatarListImage must
                // stay in the same order.
                AvatarListImage.Draw(e.Graphics, r.Left, r.Top, e.Index);
                // The label is the translated default prefix followed by the avatar number, drawn
                // 2 px in from the left and 12 px above the row bottom.
                e.Graphics.DrawString(LanguageSwitching.ObtainTranslation("默认 ") + cmb.Items[e.Index].ToString(), cmb.Font, new SolidBrush(Color.Black), r.Left + 2, r.Top + r.Height - 12);
                e.DrawFocusRectangle();
            }
            else
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.White), r);
                AvatarListImage.Draw(e.Graphics, r.Left, r.Top, e.Index);
                e.Graphics.DrawString(LanguageSwitching.ObtainTranslation("默认 ") + cmb.Items[e.Index].ToString(), cmb.Font, new SolidBrush(Color.Black), r.Left + 2, r.Top + r.Height - 12);
                e.DrawFocusRectangle();
            }
        }

        private void NationalList_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;
            ComboBox cmb = sender as ComboBox;
            if (cmb == null)
                return;
            if (cmb != NationalList)
                return;

            Graphics g = e.Graphics;
            Rectangle r = e.Bounds;
            Size iconSize = NationalListImage.ImageSize;
            // The same exact-state test as the avatar list chooses between light blue and white.
            if (e.State.CompareTo(DrawItemState.NoAccelerator | DrawItemState.NoFocusRect) == 0)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.LightBlue), r);
                // The text goes 15 px above the row bottom and the flag 5 px below the row top.
                // With 70 px rows and 46 px flags, the flag ends at 51 px and the text starts at
                // 55 px.
                e.Graphics.DrawString(IDtothecountryName(cmb.Items[e.Index].ToString()), cmb.Font, new SolidBrush(Color.Black), r.Left, r.Top + r.Height - 15);
                NationalListImage.Draw(e.Graphics, r.Left, r.Top + 5, e.Index);
                e.DrawFocusRectangle();
            }
            else
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.White), r);
                e.Graphics.DrawString(IDtothecountryName(cmb.Items[e.Index].ToString()), cmb.Font, new SolidBrush(Color.Black), r.Left, r.Top + r.Height - 15);
                NationalListImage.Draw(e.Graphics, r.Left, r.Top + 5, e.Index);
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Turns a combo item string into the label shown for a flag: the item minus 98, plus a
        /// country name when the item is one of the listed cases. For example, 138 gives "40
        /// China". Item 99 and any unlisted value give the bare number, and a non-numeric string
        /// makes int.Parse throw.
        /// </summary>
        public string IDtothecountryName(string id)
        {

            // The original string is kept for the switch, because id is overwritten with the
            // number that is shown.
            string originalId = id;
            id = (int.Parse(id) - 98).ToString();
            switch (originalId)
            {
                // Item 99 has no name, so it shows just 1. This is also the entry that
                // btndefault_Click selects.
                case "99":
                    return id;
                case "100":
                    return id + " Afghanistan";
                case "101":
                    return id + " Albania";
                case "102":
                    return id + " Algeria";
                case "103":
                    return id + " Andorra";
                case "104":
                    return id + " Angola";
                case "105":
                    return id + " Antarctica";
                case "106":
                    return id + " Antigua and Barbuda";
                case "107":
                    return id + " Argentina";
                case "108":
                    return id + " Armenia";
                case "109":
                    return id + " Aruba";
                case "110":
                    return id + " Australia";
                case "111":
                    return id + " Austria";
                case "112":
                    return id + " Azerbaijan";
                case "113":
                    return id + " Bahamas";
                case "114":
                    return id + " Bahrain";
                case "115":
                    return id + " Bangladesh";
                case "116":
                    return id + " Barbados";
                case "117":
                    return id + " Belarus";
                case "118":
                    return id + " Belgium";
                case "119":
                    return id + " Belize";
                case "120":
                    return id + " Benin";
                case "121":
                    return id + " Bhutan";
                case "122":
                    return id + " Bolivia";
                case "123":
                    return id + " Bosnia and Herzegovina";
                case "124":
                    return id + " Botswana";
                case "125":
                    return id + " Brazil";
                case "126":
                    return id + " Brunei";
                case "127":
                    return id + " Bulgaria";
                case "128":
                    return id + " Burkina Faso";
                case "129":
                    return id + " Burundi";
                case "130":
                    return id + " Cambodia";
                case "131":
                    return id + " Cameroon";
                case "132":
                    return id + " Canada";
                case "133":
                    return id + " Cape Verde";
                case "134":
                    return id + " Catalonia";
                case "135":
                    return id + " Central African Republic";
                case "136":
                    return id + " Chad";
                case "137":
                    return id + " Chile";
                case "138":
                    return id + " China";
                case "139":
                    return id + " Colombia";
                case "140":
                    return id + " Comoros";
                case "141":
                    return id + " Democratic Republic of the Congo（Zaire）";
                case "142":
                    return id + " Congo";
                case "143":
                    return id + " Costa Rica";
                case "144":
                    return id + " Cote D'Ivoire";
                case "145":
                    return id + " Croatia";
                case "146":
                    return id + " Cuba";
                case "147":
                    return id + " Cyprus";
                case "148":
                    return id + " Czech";
                case "149":
                    return id + " Denmark";
                case "150":
                    return id + " Djibouti";
                case "151":
                    return id + " Dominica";
                case "152":
                    return id + " Dominican Republic";
                case "153":
                    return id + " Ecuador";
                case "154":
                    return id + " Egypt";
                case "155":
                    return id + " El Salvador";
                case "156":
                    return id + " England";
                case "157":
                    return id + " Equatorial Guinea";
                case "158":
                    return id + " Eritrea";
                case "159":
                    return id + " Estonia";
                case "160":
                    return id + " Ethiopia";
                case "161":
                    return id + " European union";
                case "162":
                    return id + " Faroe Islands";
                case "163":
                    return id + " Fiji";
                case "164":
                    return id + " Finland";
                case "165":
                    return id + " France";
                case "166":
                    return id + " Gabon";
                case "167":
                    return id + " Gambia";
                case "168":
                    return id + " Georgia";
                case "169":
                    return id + " Germany";
                case "170":
                    return id + " Ghana";
                case "171":
                    return id + " Gibraltar";
                case "172":
                    return id + " Greece";
                case "173":
                    return id + " Greenland";
                case "174":
                    return id + " Grenada";
                case "175":
                    return id + " Guatemala";
                case "176":
                    return id + " Guinea";
                case "177":
                    return id + " Guinea-Bissau";
                case "178":
                    return id + " Guyana";
                case "179":
                    return id + " Haiti";
                case "180":
                    return id + " Honduras";
                case "181":
                    return id + " Hungary";
                case "182":
                    return id + " Iceland";
                case "183":
                    return id + " India";
                case "184":
                    return id + " Indonesia";
                case "185":
                    return id + " Iran";
                case "186":
                    return id + " Iraq";
                case "187":
                    return id + " Ireland";
                case "188":
                    return id + " Israel";
                case "189":
                    return id + " Italy";
                case "190":
                    return id + " Jamaica";
                case "191":
                    return id + " Japan";
                case "192":
                    return id + " Jordan";
                case "193":
                    return id + " Kazakhstan";
                case "194":
                    return id + " Kenya";
                case "195":
                    return id + " Kiribati";
                case "196":
                    return id + " Korea (North)";
                case "197":
                    return id + " Korea (South)";
                case "198":
                    return id + " Kuwait";
                case "199":
                    return id + " Kyrgyzstan";
                case "200":
                    return id + " Laos";
                case "201":
                    return id + " Latvia";
                case "202":
                    return id + " Lebanon";
                case "203":
                    return id + " Lesotho";
                case "204":
                    return id + " Liberia";
                case "205":
                    return id + " Liechtenstein";
                case "206":
                    return id + " Lithuania";
                case "207":
                    return id + " Luxembourg";
                case "208":
                    return id + " Macedonia";
                case "209":
                    return id + " Madagascar";
                case "210":
                    return id + " Malawi";
                case "211":
                    return id + " Malaysia";
                case "212":
                    return id + " Maldives";
                case "213":
                    return id + " Mali";
                case "214":
                    return id + " Malta";
                case "215":
                    return id + " Marshall Islands";
                case "216":
                    return id + " Mauritania";
                case "217":
                    return id + " Mauritius";
                case "218":
                    return id + " Mexico";
                case "219":
                    return id + " Micronesia";
                case "220":
                    return id + " Moldova";
                case "221":
                    return id + " Monaco";
                case "222":
                    return id + " Mongolia";
                case "223":
                    return id + " Montenegro";
                case "224":
                    return id + " Morocco";
                case "225":
                    return id + " Mozambique";
                case "226":
                    return id + " Myanmar";
                case "227":
                    return id + " Namibia";
                case "228":
                    return id + " Nauru";
                case "229":
                    return id + " Nepal";
                case "230":
                    return id + " Netherlands";
                case "231":
                    return id + " New Zealand";
                case "232":
                    return id + " Nicaragua";
                case "233":
                    return id + " Niger";
                case "234":
                    return id + " Nigeria";
                case "235":
                    return id + " Norway";
                case "236":
                    return id + " Northern Island";
                case "237":
                    return id + " Oman";
                case "238":
                    return id + " Pakistan";
                case "239":
                    return id + " Palau";
                case "240":
                    return id + " Palestine";
                case "241":
                    return id + " Panama";
                case "242":
                    return id + " Papua New Guinea";
                case "243":
                    return id + " Paraguay";
                case "244":
                    return id + " Peru";
                case "245":
                    return id + " Philippines";
                case "246":
                    return id + " Poland";
                case "247":
                    return id + " Portugal";
                case "248":
                    return id + " Puerto Rico";
                case "249":
                    return id + " Qatar";
                case "250":
                    return id + " Romania";
                case "251":
                    return id + " Russian Federation";
                case "252":
                    return id + " Rwanda";
                case "253":
                    return id + " Saint Kitts-Nevis";
                case "254":
                    return id + " Saint Lucia";
                case "255":
                    return id + " Saint Vincent and the Grenadines";
                case "256":
                    return id + " Samoa";
                case "257":
                    return id + " San Marino";
                case "258":
                    return id + " Sao Tome and Principe";
                case "259":
                    return id + " Saudi Arabia";
                case "260":
                    return id + " Scotland";
                case "261":
                    return id + " Senegal";
                case "262":
                    return id + " Serbia";
                case "263":
                    return id + " Seychelles";
                case "264":
                    return id + " Sierra Leone";
                case "265":
                    return id + " Singapore";
                case "266":
                    return id + " Slovakia";
                case "267":
                    return id + " Slovenia";
                case "268":
                    return id + " Solomon Islands";
                case "269":
                    return id + " Somalia";
                case "270":
                    return id + " South Africa";
                case "271":
                    return id + " Spain";
                case "272":
                    return id + " Sri Lanka";
                case "273":
                    return id + " Sudan";
                case "274":
                    return id + " Suriname";
                case "275":
                    return id + " Swaziland";
                case "276":
                    return id + " Sweden";
                case "277":
                    return id + " Switzerland";
                case "278":
                    return id + " Syria";
                case "279":
                    return id + " Tajikistan";
                case "280":
                    return id + " Tanzania";
                case "281":
                    return id + " Thailand";
                case "282":
                    return id + " Timor-Leste";
                case "283":
                    return id + " Togo";
                case "284":
                    return id + " Tonga";
                case "285":
                    return id + " Trinidad and Tobago";
                case "286":
                    return id + " Tunisia";
                case "287":
                    return id + " Turkey";
                case "288":
                    return id + " Turkmenistan";
                case "289":
                    return id + " Tuvalu";
                case "290":
                    return id + " Uganda";
                case "291":
                    return id + " Ukraine";
                case "292":
                    return id + " United Arab Emirates";
                case "293":
                    return id + " United Kingdom";
                case "294":
                    return id + " United States";
                case "295":
                    return id + " Uruguay";
                case "296":
                    return id + " Uzbekistan";
                case "297":
                    return id + " Vanuatu";
                case "298":
                    return id + " Vatican City";
                case "299":
                    return id + " Venezuela";
                case "300":
                    return id + " Vietnam";
                case "301":
                    return id + " Wales";
                case "302":
                    return id + " Western Sahara";
                case "303":
                    return id + " Yemen";
                case "304":
                    return id + " Zambia";
                case "305":
                    return id + " Zimbabwe";
            }
            return id;
        }

        //清除选中单元昵称
        private void BtnClearName_Click(object sender, EventArgs e)
        {
            // Shows a notice and returns when Common.ConnectionStatus is false. The same check
            // opens most of the handlers that queue commands.
            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return;
            }

            // Assumes one row is selected. The button is enabled only in that case, and
            // btndefault_Click, which also calls this handler, is enabled under the same
            // condition.
            string MicID = listView_UserData.SelectedItems[0].SubItems[1].Text;
            FuncClearSelectName(MicID);
        }

        //清除已选中昵称
        private void FuncClearSelectName(string UnitID)
        {
            // Copies the current combo selections into the unit, sets its background to 0, then
            // queues one command. Only the first entry with the ID is handled.
            foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
            {
                if (mOne.MicID.ToString() == UnitID)
                {
                    mOne.MicAvatar = int.Parse(AvatarList.Items[AvatarList.SelectedIndex].ToString());
                    mOne.MicNation = int.Parse(NationalList.Items[NationalList.SelectedIndex].ToString()) - 98;
                    mOne.MicBackground = 0;

                    // The ID is padded to three hex digits, the avatar and nation to two each.
                    // Example: MicID 26, avatar 3 and nation 40 give 01A, 03 and 28, so the
                    // command is 000A0600001A0328FFFFFCFC. An ID of 4096 or more, or a value over
                    // 255, produces a field wider than its padding.
                    string Addr = Convert.ToString(mOne.MicID, 16).PadLeft(3, '0').ToUpper();
                    string HexAvatar = Convert.ToString(mOne.MicAvatar, 16).PadLeft(2, '0').ToUpper();
                    string HexNation = Convert.ToString(mOne.MicNation, 16).PadLeft(2, '0').ToUpper();

                    string Command = string.Format("000A06000{0}{1}{2}FFFFFCFC", Addr, HexAvatar, HexNation);
                    Common.SendDataList.Add(Command);
                    break;
                }
            }
        }

        //重置单元信息
        private void btndefault_Click(object sender, EventArgs e)
        {
            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return;
            }
            // With a unit loaded and InitializationState false, these assignments also fire the
            // combo change handlers. Those handlers store avatar 0 and nation 1 (item 99 minus 98)
            // and move the entry to the end of the list. Nothing fires for an index that is
            // already 0.
            AvatarList.SelectedIndex = 0;
            NationalList.SelectedIndex = 0;
            // There is no break, so every entry with this ID is reset and gets its own command.
            foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
            {
                if (mOne.MicID.ToString() == UserMicID.Text)
                {
                    mOne.MicAvatar = int.Parse(AvatarList.Items[AvatarList.SelectedIndex].ToString());
                    mOne.MicNation = int.Parse(NationalList.Items[NationalList.SelectedIndex].ToString()) - 98;
                    mOne.MicBackground = 0;

                    // Here the ID is padded to four hex digits, so MicID 26 gives
                    // 000A0600001A00010000FCFC.
                    string Addr = Convert.ToString(mOne.MicID, 16).PadLeft(4, '0').ToUpper();
                    string Command = string.Format("000A0600{0}00010000FCFC", Addr);
                    Common.SendDataList.Add(Command);
                }
            }
            // Then reuses three single-unit handlers, in order: clear name, disable IC card, close
            // login check. Each repeats the connection check, and the last two also update their
            // button states.
            BtnClearName_Click(sender, e);
            btncloseic_Click(sender, e);
            BtnCloseCurrentLogo_Click(sender, e);
        }

        //应用到设备
        private void btnApplied_Click(object sender, EventArgs e)
        {

            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return;
            }

            // Works from the ID box, which the row selection fills; an empty box means no unit is
            // loaded.
            string MicID = UserMicID.Text;

            if (MicID == "")
                return;

            foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
            {
                if (mOne.MicID.ToString() == MicID)
                {
                    // The name comes from the stored MicName, not from the name box.
                    string Gcp936Name = mOne.MicName;
                    // A call with both arguments null sends a single space instead of the stored
                    // name.
                    if (sender == null && e == null)
                        Gcp936Name = " ";

                    // Common.CharacterToSixteenInlets produces the string that goes into the
                    // command. Half of its length is what the length field counts for the name.
                    string NameUnicodeSting = Common.CharacterToSixteenInlets(Gcp936Name);

                    // The combo selections are stored before the command is built, so the command
                    // carries what the panel shows.
                    mOne.MicAvatar = int.Parse(AvatarList.Items[AvatarList.SelectedIndex].ToString());
                    mOne.MicNation = int.Parse(NationalList.Items[NationalList.SelectedIndex].ToString()) - 98;
                    mOne.MicBackground = 0;

                    // The length field is 8 plus half the encoded name length, written as four hex
                    // digits. Example: an 8-character encoded name gives 8 + 4 = 12, written 000C.
                    string Len = Convert.ToString(8 + NameUnicodeSting.Length / 2, 16).PadLeft(4, '0').ToUpper();
                    string HexID = Convert.ToString(mOne.MicID, 16).PadLeft(4, '0').ToUpper();
                    string HexAvatar = Convert.ToString(mOne.MicAvatar, 16).PadLeft(2, '0').ToUpper();
                    string HexNation = Convert.ToString(mOne.MicNation, 16).PadLeft(2, '0').ToUpper();
                    // Layout: length, ProtocolAssembly.CmdUnitDisplay, four-digit ID, two-digit
                    // avatar, two-digit nation, encoded name, then FCFC.
                    string Command = Len + ProtocolAssembly.CmdUnitDisplay + HexID + HexAvatar + HexNation + NameUnicodeSting + "FCFC";

                    Common.SendDataList.Add(Command);
                    break;
                }
            }
        }

        //全选
        private void btnAllSelected_Click(object sender, EventArgs e)
        {
            // Becomes true as soon as one row is unchecked, and then every row gets checked. When
            // all rows are already checked, every row gets unchecked. An empty list does nothing.
            bool AllSelected = false;

            for (int i = 0; i < listView_UserData.Items.Count; i++)
            {
                if (listView_UserData.Items[i].Checked == false)
                {
                    AllSelected = true;
                    break;
                }
            }

            for (int i = 0; i < listView_UserData.Items.Count; i++)
            {
                listView_UserData.Items[i].Checked = AllSelected;
            }

        }

        //批量重置单元信息
        private void brnresetting_Click(object sender, EventArgs e)
        {
            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return;
            }
            // ListofOnebyone is shared with the name sync, so neither batch can start while the
            // other still has commands pending.
            if (ListofOnebyone.Count > 0)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("数据仍在处理中,请勿频繁操作!"), "Tip");
                return;
            }

            // True when at least one row is unchecked. In that case only the checked rows are
            // reset one by one; when every row is checked, the else branch queues a single fixed
            // command instead.
            bool AllSelected = false;
            for (int i = 0; i < listView_UserData.Items.Count; i++)
            {
                if (listView_UserData.Items[i].Checked == false)
                {
                    AllSelected = true;     //只要有一个没选中，则执行批量重置单元信息操作
                    break;
                }
            }

            if (AllSelected == true)
            {
                ListofOnebyone.Clear();
                AvatarList.SelectedIndex = 0;
                NationalList.SelectedIndex = 0;
                for (int i = 0; i < listView_UserData.Items.Count; i++)
                {
                    if (listView_UserData.Items[i].Checked == true)
                    {

                        // Four-digit hex ID, the same layout as btndefault_Click.
                        string Addr = Convert.ToString(int.Parse(listView_UserData.Items[i].SubItems[1].Text), 16).PadLeft(4, '0').ToUpper();
                        string Command = string.Format("000A0600{0}00010000FCFC", Addr);
                        ListofOnebyone.Add(Command);

                        foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
                        {
                            if (listView_UserData.Items[i].SubItems[1].Text == mOne.MicID.ToString())
                            {
                                // Here the nation is zeroed to 0, whereas btndefault_Click stores
                                // 1.
                                mOne.MicAvatar = 0;
                                mOne.MicNation = 0;
                                mOne.MicBackground = 0;
                            }
                        }
                    }
                }

                // Starts true so the first command can go out on the first tick.
                ByteBuffer.ListofOnebyoneFlag = true;


                // Progress counts sent commands: the value is the maximum minus what is still
                // queued. With no checked rows the maximum is 0 and the task finishes at once.
                progressBar1.Visible = true;
                progressBar1.Maximum = ListofOnebyone.Count();
                progressBar1.Minimum = 0;
                progressBar1.Value = 0;

                // LongRunning gives the polling loop a dedicated thread instead of holding a pool
                // thread for the whole batch.
                Task.Factory.StartNew((Action)(() =>
                {
                    try
                    {
                        int Timeout = 0;
                        int ErrorCount = 0;
                        string Err = LanguageSwitching.ObtainTranslation("存在{0}个操作异常");
                        // Polls every 10 ms. This loop does not clear the flag after sending, so
                        // while the flag stays true one command goes out on each tick.
                        while (ListofOnebyone.Count > 0)
                        {
                            System.Threading.Thread.Sleep(10);
                            if (ByteBuffer.ListofOnebyoneFlag == true)
                            {
                                Common.SendDataList.Add(ListofOnebyone[0]);
                                ListofOnebyone.Remove(ListofOnebyone[0]);
                                progressBar1.Value = progressBar1.Maximum - ListofOnebyone.Count();
                                Timeout = 0;
                            }

                            // A lost connection stops the batch, and the commands not yet sent are
                            // reported as failed.
                            if (Common.ConnectionStatus == false)
                            {
                                ErrorCount = ListofOnebyone.Count();
                                break;
                            }

                            // Timeout counts ticks since the last send. 500 ticks of at least 10
                            // ms each means a wait of five seconds or more ends the batch.
                            Timeout++;
                            if (Timeout >= 500)
                            {
                                ErrorCount = ListofOnebyone.Count();
                                break;
                            }
                        }

                        // Err holds a {0} placeholder, which is filled with the number of unsent
                        // commands.
                        if (ErrorCount != 0)
                        {
                            Err = string.Format(Err, ErrorCount);
                            System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!") + Err, "Tip");
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!"), "Tip");
                        }
                        progressBar1.Visible = false;
                        // Clearing the shared list releases the busy test for the next batch.
                        ListofOnebyone.Clear();
                    }
                    catch (System.Exception ex)
                    {
                        // Any exception in the worker is shown in a message box whose title
                        // carries a location tag. The list is then left as it is, so while it
                        // still has entries, later batches that use it are refused.
                        System.Windows.Forms.MessageBox.Show(ex.ToString(), "捕获异常 位置：0021");
                    }


                }), TaskCreationOptions.LongRunning);


            }
            else
            {
                // With every row checked, one fixed command is queued instead of per-row commands,
                // and every entry in the shared data is zeroed.
                Common.SendDataList.Add("000A06000FFF00010000FCFC");
                AvatarList.SelectedIndex = 0;
                NationalList.SelectedIndex = 0;
                foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
                {
                    mOne.MicAvatar = 0;
                    mOne.MicNation = 0;
                    mOne.MicBackground = 0;
                }
            }

        }


        //打开全局设置
        private void btnGlobal_Click(object sender, EventArgs e)
        {
            // Passes this form to the global settings dialog and blocks until that dialog closes.
            TouchScreenAdvancedSettings mOne = new TouchScreenAdvancedSettings(this);
            mOne.ShowDialog();
        }

        //同步已选昵称
        private void BtnSynchronousName_Click(object sender, EventArgs e)
        {
            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return;
            }
            if (ListofOnebyone.Count > 0)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("数据仍在处理中,请勿频繁操作!"), "Tip");
                return;
            }

            // Each checked row adds one command, built by Common.GenerateSpecifiedCode from the
            // row's ID string.
            ListofOnebyone.Clear();
            for (int i = 0; i < listView_UserData.Items.Count; i++)
            {
                if (listView_UserData.Items[i].Checked == true)
                {
                    string MicID = listView_UserData.Items[i].SubItems[1].Text;

                    ListofOnebyone.Add(Common.GenerateSpecifiedCode(MicID));
                }
            }

            // Starts true so the first command goes out on the first tick.
            ByteBuffer.ListofOnebyoneFlag = true;

            progressBar1.Visible = true;
            progressBar1.Maximum = ListofOnebyone.Count();
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;

            Task.Factory.StartNew((Action)(() =>
            {
                try
                {
                    int Timeout = 0;
                    int ErrorCount = 0;
                    string Err = LanguageSwitching.ObtainTranslation("存在{0}个操作异常");
                    while (ListofOnebyone.Count > 0)
                    {
                        System.Threading.Thread.Sleep(10);
                        if (ByteBuffer.ListofOnebyoneFlag == true)
                        {
                            // Cleared after each send, so the next command waits until
                            // ByteBuffer.ListofOnebyoneFlag is true again. If it stays false for
                            // 500 ticks, the batch ends and the rest count as failed.
                            ByteBuffer.ListofOnebyoneFlag = false;
                            Common.SendDataList.Add(ListofOnebyone[0]);
                            ListofOnebyone.Remove(ListofOnebyone[0]);
                            progressBar1.Value = progressBar1.Maximum - ListofOnebyone.Count();
                            Timeout = 0;
                        }

                        if (Common.ConnectionStatus == false)
                        {
                            ErrorCount = ListofOnebyone.Count();
                            break;
                        }
                        Timeout++;
                        if (Timeout >= 500)
                        {
                            ErrorCount = ListofOnebyone.Count();
                            break;
                        }
                    }
                    if (ErrorCount != 0)
                    {
                        Err = string.Format(Err, ErrorCount);
                        System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!") + Err, "Tip");
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!"), "Tip");
                    }
                    // Hides the bar and releases the shared list whether or not anything failed.
                    progressBar1.Visible = false;
                    ListofOnebyone.Clear();
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "捕获异常 位置：0022");
                }
            }), TaskCreationOptions.LongRunning);

            // Runs on the UI thread right after the task starts, so it runs alongside the sending.
            // Afterwards every number from 1 to 208 has an entry in Common.TouchScreenIDList whose
            // mUnitID equals the number and whose name comes from Common.GetUnitName.
            bool found = false;
            for (int i = 1; i <= 208; i++)
            {
                foreach (IDListClass mOne in Common.TouchScreenIDList)
                {
                    // found is reset for each entry, but the break right after a match keeps it
                    // true. For i = 1 it starts false, so an empty list still gets its first
                    // entry.
                    found = false;
                    if (mOne.mNumber == i)
                    {
                        // An existing entry keeps its place in the list; only its ID and name are
                        // overwritten.
                        mOne.mUnitID = i;
                        mOne.mUnitName = Common.GetUnitName(i);
                        found = true;
                        break;
                    }
                }
                if (found == false)
                {
                    // A missing number is appended at the end, so new numbers follow whatever
                    // order the list already had.
                    IDListClass mOne = new IDListClass();
                    mOne.mNumber = i;
                    mOne.mUnitID = i;
                    mOne.mUnitName = Common.GetUnitName(i);
                    Common.TouchScreenIDList.Add(mOne);
                }
            }
        }

        // 单元国家下拉框按下键盘
        private void NationalList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Letter keys jump to fixed item indexes, where index i holds item 99 + i. So A picks
            // index 1 (item 100, Afghanistan) and B picks index 14 (item 113, Bahamas). Each jump
            // fires NationalList_SelectedIndexChanged, which stores the nation when a unit is
            // loaded.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.A:
                    NationalList.SelectedIndex = 1;
                    break;
                case System.Windows.Forms.Keys.B:
                    NationalList.SelectedIndex = 14;
                    break;
                case System.Windows.Forms.Keys.C:
                    NationalList.SelectedIndex = 31;
                    break;
                case System.Windows.Forms.Keys.D:
                    NationalList.SelectedIndex = 50;
                    break;
                case System.Windows.Forms.Keys.E:
                    NationalList.SelectedIndex = 54;
                    break;
                case System.Windows.Forms.Keys.F:
                    NationalList.SelectedIndex = 64;
                    break;
                case System.Windows.Forms.Keys.G:
                    NationalList.SelectedIndex = 68;
                    break;
                case System.Windows.Forms.Keys.H:
                    NationalList.SelectedIndex = 81;
                    break;
                case System.Windows.Forms.Keys.I:
                    NationalList.SelectedIndex = 84;
                    break;
                case System.Windows.Forms.Keys.J:
                    NationalList.SelectedIndex = 92;
                    break;
                case System.Windows.Forms.Keys.K:
                    NationalList.SelectedIndex = 95;
                    break;
                case System.Windows.Forms.Keys.L:
                    NationalList.SelectedIndex = 102;
                    break;
                case System.Windows.Forms.Keys.M:
                    NationalList.SelectedIndex = 110;
                    break;
                case System.Windows.Forms.Keys.N:
                    NationalList.SelectedIndex = 129;
                    break;
                case System.Windows.Forms.Keys.O:
                    NationalList.SelectedIndex = 139;
                    break;
                case System.Windows.Forms.Keys.P:
                    NationalList.SelectedIndex = 140;
                    break;
                case System.Windows.Forms.Keys.Q:
                    NationalList.SelectedIndex = 151;
                    break;
                case System.Windows.Forms.Keys.R:
                    NationalList.SelectedIndex = 152;
                    break;
                case System.Windows.Forms.Keys.S:
                    NationalList.SelectedIndex = 155;
                    break;
                case System.Windows.Forms.Keys.T:
                    NationalList.SelectedIndex = 181;
                    break;
                case System.Windows.Forms.Keys.U:
                    NationalList.SelectedIndex = 192;
                    break;
                case System.Windows.Forms.Keys.V:
                    NationalList.SelectedIndex = 199;
                    break;
                case System.Windows.Forms.Keys.W:
                    NationalList.SelectedIndex = 203;
                    break;
                case System.Windows.Forms.Keys.X:
                    NationalList.SelectedIndex = 205;
                    break;
                case System.Windows.Forms.Keys.Y:
                    NationalList.SelectedIndex = 205;
                    break;
                case System.Windows.Forms.Keys.Z:
                    NationalList.SelectedIndex = 206;
                    break;
                default:
                    break;
            }
        }

        //自定义头像以及功能实现
        private void CustomAvatar_Click(object sender, EventArgs e)
        {
            // Opens the custom avatar dialog modally; no result is read from it.
            TouchScreenCustomAvatar mOne = new TouchScreenCustomAvatar();
            mOne.ShowDialog();
        }

        //自定义相关背景以及功能实现
        private void CustomBack_Click(object sender, EventArgs e)
        {
            // Opens the custom background dialog modally; no result is read from it.
            TouchScreenCustomBack mOne = new TouchScreenCustomBack();
            mOne.ShowDialog();
        }

        //头像点击事件
        private void AvatarList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores both combo selections in the loaded unit, not only the avatar, and sets its
            // background to 0. No command is queued here, so the change stays local until another
            // handler, such as btnApplied_Click, queues one.
            string MicID = UserMicID.Text;
            // Returns when no unit is loaded, or while the row selection is filling the panel.
            if (MicID == "" || InitializationState == true)
            {
                return;
            }
            foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
            {
                if (mOne.MicID.ToString() == MicID)
                {
                    mOne.MicAvatar = int.Parse(AvatarList.Items[AvatarList.SelectedIndex].ToString());
                    mOne.MicNation = int.Parse(NationalList.Items[NationalList.SelectedIndex].ToString()) - 98;
                    mOne.MicBackground = 0;

                    // The entry keeps all its fields and moves to the end of the list.
                    // Changing the list while enumerating it works here only because the break
                    // below leaves the loop before the enumerator moves again.
                    Common.TouchScreenManagementData.Remove(mOne);
                    Common.TouchScreenManagementData.Add(mOne);
                    break;
                }
            }
        }

        //国籍点击事件
        private void NationalList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same as the avatar handler: both selections are stored, the nation as item minus 98,
            // so item 138 stores 40.
            string MicID = UserMicID.Text;
            if (MicID == "" || InitializationState == true)
            {
                return;
            }
            foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
            {
                if (mOne.MicID.ToString() == MicID)
                {
                    mOne.MicAvatar = int.Parse(AvatarList.Items[AvatarList.SelectedIndex].ToString());
                    mOne.MicNation = int.Parse(NationalList.Items[NationalList.SelectedIndex].ToString()) - 98;
                    mOne.MicBackground = 0;

                    // As in the avatar handler, the entry keeps all its fields and moves to the end.
                    Common.TouchScreenManagementData.Remove(mOne);
                    Common.TouchScreenManagementData.Add(mOne);
                    break;
                }
            }
        }


        //单个默认开启单元登陆验证
        private void BtnOpenCurrentLogo_Click(object sender, EventArgs e)
        {
            // Also returns while InitializationState is set. The buttons swap only when
            // OpenOrCloseCurrentLogoin reports that it queued a command.
            string MicID = UserMicID.Text;
            if (MicID == "" || InitializationState == true)
            {
                return;
            }
            // Mode 0 queues the open command and sets LoginSwitch to 1.
            if (OpenOrCloseCurrentLogoin(MicID, 0))
            {
                BtnOpenCurrentLogo.Enabled = false;
                BtnCloseCurrentLogo.Enabled = true;
            }
        }

        //单个单元关闭单元登陆验证
        private void BtnCloseCurrentLogo_Click(object sender, EventArgs e)
        {
            string MicID = UserMicID.Text;
            if (MicID == "" || InitializationState == true)
            {
                return;
            }
            // Mode 1 queues the close command and sets LoginSwitch to 0.
            if (OpenOrCloseCurrentLogoin(MicID, 1))
            {
                BtnOpenCurrentLogo.Enabled = true;
                BtnCloseCurrentLogo.Enabled = false;
            }
        }
        /// <summary>
        /// Shared by the single-unit buttons and the batch tasks, so it also runs on background
        /// threads and can show its disconnected notice from there.
        /// </summary>
        private bool OpenOrCloseCurrentLogoin(string SeleID, int mode)
        {
            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return false;
            }
            // Convert.ToInt32 below throws on a non-numeric ID. Callers pass the ID column or ID
            // box text.
            if (SeleID == "")
                return false;

            // The three hex digits are split around the mode digit: first digit, mode, last two
            // digits. Example: ID 26 with mode 0 gives 01A and the command 0006002E001AFCFC; ID
            // 300 with mode 1 gives 12C and 0006002E112CFCFC.
            string HexID = Convert.ToString(Convert.ToInt32(SeleID), 16).PadLeft(3, '0').ToUpper();

            string Command = string.Format("0006002E{0}{1}{2}FCFC",
                HexID.Substring(0, 1),
                mode.ToString(),
                HexID.Substring(1, 2));

            // The local flag changes right after queueing, without waiting for any reply from the
            // unit.
            Common.SendDataList.Add(Command);

            // Every entry with this ID is updated, since there is no break. The true result means
            // only that a command was queued.
            foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
            {
                if (mOne.MicID.ToString() == SeleID)
                {
                    if (mode == 0)
                    {
                        mOne.LoginSwitch = 1;
                    }
                    else
                    {
                        mOne.LoginSwitch = 0;
                    }
                }
            }

            return true;
        }
        //单个开启单元IC卡功能
        private void btnopenic_Click(object sender, EventArgs e)
        {
            string MicID = UserMicID.Text;
            if (MicID == "" || InitializationState == true)
            {
                return;
            }
            // The IC buttons mirror the login buttons: mode 0 queues the restore command and sets
            // ICSwitch to 1.
            if (OpenOrCloseCurrentIC(MicID, 0))
            {
                btnopenic.Enabled = false;
                btncloseic.Enabled = true;
            }
        }
        //单个关闭单元IC卡功能
        private void btncloseic_Click(object sender, EventArgs e)
        {
            string MicID = UserMicID.Text;
            if (MicID == "" || InitializationState == true)
            {
                return;
            }
            // Mode 1 queues the disable command and sets ICSwitch to 0.
            if (OpenOrCloseCurrentIC(MicID, 1))
            {
                btnopenic.Enabled = true;
                btncloseic.Enabled = false;
            }
        }
        /// <summary>
        /// Same layout as OpenOrCloseCurrentLogoin, with the prefix 0006002D. For example, ID 26
        /// with mode 1 gives 0006002D011AFCFC.
        /// </summary>
        private bool OpenOrCloseCurrentIC(string SeleID, int mode)
        {
            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return false;
            }
            if (SeleID == "")
                return false;

            string HexID = Convert.ToString(Convert.ToInt32(SeleID), 16).PadLeft(3, '0').ToUpper();

            string Command = string.Format("0006002D{0}{1}{2}FCFC",
                HexID.Substring(0, 1),
                mode.ToString(),
                HexID.Substring(1, 2));

            // Queued before ICSwitch is changed; like the login variant, it does not wait for a
            // reply.
            Common.SendDataList.Add(Command);

            foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
            {
                if (mOne.MicID.ToString() == SeleID)
                {
                    if (mode == 0)
                    {
                        mOne.ICSwitch = 1;
                    }
                    else
                    {
                        mOne.ICSwitch = 0;
                    }
                }
            }

            return true;
        }

        private void BtnLoginName_Click(object sender, EventArgs e)
        {
            // Sends the name shown in the disabled name box, which the row selection copied from
            // MicName. The result of SetLoginName is ignored.
            string MicID = UserMicID.Text;

            if (MicID == "")
                return;

            string LoginName = UserName.Text;

            SetLoginName(MicID, LoginName);
        }

        //预设登陆名称
        private bool SetLoginName(string SeleID, string Utf8orUnicodeStr)
        {
            // Returns false with a notice when disconnected, and returns false silently for an
            // empty ID.
            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return false;
            }

            if (SeleID == "")
                return false;


            string NameUnicode = Common.CharacterToSixteenInlets(Utf8orUnicodeStr);

            // The length field is 7 plus half the encoded name length, one less than in
            // btnApplied_Click. An 8-character encoded name gives 11, written 000B.
            string Len = Convert.ToString(7 + NameUnicode.Length / 2, 16).PadLeft(4, '0').ToUpper();
            string HexID = Convert.ToString(Convert.ToInt32(SeleID), 16).PadLeft(4, '0').ToUpper();

            // Layout: length, ProtocolAssembly.CmdUnitFunction, four-digit ID, the fixed 02,
            // encoded name, FCFC. SelectedPreset_Click builds the same string for each checked
            // unit.
            string Command = Len + ProtocolAssembly.CmdUnitFunction + HexID + "02" + NameUnicode + "FCFC";

            Common.SendDataList.Add(Command);

            return true;
        }

        //同步已选预设名称
        private void SelectedPreset_Click(object sender, EventArgs e)
        {
            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return;
            }
            // Busy test on this batch's own list, which its task clears when it finishes.
            if (ListSetLoginNmae.Count > 0)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("数据仍在处理中,请勿频繁操作!"), "Tip");
                return;
            }

            ListSetLoginNmae.Clear();

            for (int i = 0; i < listView_UserData.Items.Count; i++)
            {
                if (listView_UserData.Items[i].Checked == true)
                {
                    string MicID = listView_UserData.Items[i].SubItems[1].Text;

                    // There is no break, so entries that share an ID each add a command.
                    foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
                    {
                        if (mOne.MicID.ToString() == MicID)
                        {
                            string Gcp936Name = mOne.MicName;
                            // As in btnApplied_Click, a call with both arguments null queues a
                            // single space in place of every name.
                            if (sender == null && e == null)
                                Gcp936Name = " ";

                            string NameUnicodeSting = Common.CharacterToSixteenInlets(Gcp936Name);


                            // Same length rule as SetLoginName: 7 plus half the encoded name
                            // length.
                            string Len = Convert.ToString(7 + NameUnicodeSting.Length / 2, 16).PadLeft(4, '0').ToUpper();
                            string HexID = Convert.ToString(Convert.ToInt32(MicID), 16).PadLeft(4, '0').ToUpper();
                            string Command = Len + ProtocolAssembly.CmdUnitFunction + HexID + "02" + NameUnicodeSting + "FCFC";

                            ListSetLoginNmae.Add(Command);
                        }
                    }
                }
            }
            // Starts true so the first queued name goes out on the first tick.
            ByteBuffer.ListSetLoginNmaeFlag = true;

            progressBar1.Visible = true;
            progressBar1.Maximum = ListSetLoginNmae.Count();
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;

            Task.Factory.StartNew((Action)(() =>
            {
                try
                {
                    int Timeout = 0;
                    int ErrorCount = 0;
                    string Err = LanguageSwitching.ObtainTranslation("存在{0}个操作异常");
                    while (ListSetLoginNmae.Count > 0)
                    {
                        System.Threading.Thread.Sleep(10);
                        if (ByteBuffer.ListSetLoginNmaeFlag == true)
                        {
                            // Cleared after each send, so each later command waits for
                            // ByteBuffer.ListSetLoginNmaeFlag to become true again or for the
                            // 500-tick timeout.
                            ByteBuffer.ListSetLoginNmaeFlag = false;
                            Common.SendDataList.Add(ListSetLoginNmae[0]);
                            ListSetLoginNmae.Remove(ListSetLoginNmae[0]);
                            progressBar1.Value = progressBar1.Maximum - ListSetLoginNmae.Count();
                            Timeout = 0;
                        }

                        if (Common.ConnectionStatus == false)
                        {
                            ErrorCount = ListSetLoginNmae.Count();
                            break;
                        }
                        Timeout++;
                        if (Timeout >= 500)
                        {
                            ErrorCount = ListSetLoginNmae.Count();
                            break;
                        }
                    }

                    Err = string.Format(Err, ErrorCount);
                    if (ErrorCount != 0)
                    {
                        Err = string.Format(Err, ErrorCount);

                        System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!") + Err, "Tip");
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!"), "Tip");
                    }
                    // Hides the bar and releases this batch's list once the loop has ended.
                    progressBar1.Visible = false;
                    ListSetLoginNmae.Clear();
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "捕获异常 位置：0023");
                }
            }), TaskCreationOptions.LongRunning);
        }

        //批量开启单元登陆验证
        private void EnterLogin_s_Click(object sender, EventArgs e)
        {
            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return;
            }
            if (ListOpenLoginID.Count > 0)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("数据仍在处理中,请勿频繁操作!"), "Tip");
                return;
            }

            ListOpenLoginID.Clear();

            for (int i = 0; i < listView_UserData.Items.Count; i++)
            {
                if (listView_UserData.Items[i].Checked == true)
                {
                    string MicID = listView_UserData.Items[i].SubItems[1].Text;

                    // Only ID strings are queued. The task builds each command through
                    // OpenOrCloseCurrentLogoin with mode 0, which also sets LoginSwitch to 1.
                    ListOpenLoginID.Add(MicID);
                }
            }

            // Starts true so the first unit is handled on the first tick.
            ByteBuffer.ListOpenLoginIDFlag = true;

            progressBar1.Visible = true;
            progressBar1.Maximum = ListOpenLoginID.Count();
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;

            Task.Factory.StartNew((Action)(() =>
            {
                try
                {
                    int Timeout = 0;
                    int ErrorCount = 0;
                    string Err = LanguageSwitching.ObtainTranslation("存在{0}个操作异常");
                    while (ListOpenLoginID.Count > 0)
                    {
                        System.Threading.Thread.Sleep(10);
                        if (ByteBuffer.ListOpenLoginIDFlag == true)
                        {
                            ByteBuffer.ListOpenLoginIDFlag = false;
                            // Called on the task thread. If the connection drops it may show its
                            // own notice, and then the ConnectionStatus check below stops the
                            // loop. The single-unit buttons are not refreshed, so they show the
                            // new state only after the row is selected again.
                            OpenOrCloseCurrentLogoin(ListOpenLoginID[0], 0);
                            ListOpenLoginID.Remove(ListOpenLoginID[0]);
                            progressBar1.Value = progressBar1.Maximum - ListOpenLoginID.Count();
                            Timeout = 0;
                        }

                        // Same stop rules as the other batch loops: a lost connection, or 500
                        // ticks with the flag false.
                        if (Common.ConnectionStatus == false)
                        {
                            ErrorCount = ListOpenLoginID.Count();
                            break;
                        }
                        Timeout++;
                        if (Timeout >= 500)
                        {
                            ErrorCount = ListOpenLoginID.Count();
                            break;
                        }
                    }

                    Err = string.Format(Err, ErrorCount);
                    if (ErrorCount != 0)
                    {
                        Err = string.Format(Err, ErrorCount);

                        System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!") + Err, "Tip");
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!"), "Tip");
                    }
                    progressBar1.Visible = false;
                    ListOpenLoginID.Clear();
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "捕获异常 位置：0024");
                }
            }), TaskCreationOptions.LongRunning);
        }

        //批量关闭单元登陆验证
        private void ExitLogin_s_Click(object sender, EventArgs e)
        {
            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return;
            }
            if (ListCloseLoginID.Count > 0)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("数据仍在处理中,请勿频繁操作!"), "Tip");
                return;
            }

            ListCloseLoginID.Clear();

            for (int i = 0; i < listView_UserData.Items.Count; i++)
            {
                if (listView_UserData.Items[i].Checked == true)
                {
                    string MicID = listView_UserData.Items[i].SubItems[1].Text;

                    // Same as the opening batch, but the task uses mode 1, which sets LoginSwitch
                    // to 0.
                    ListCloseLoginID.Add(MicID);
                }
            }

            ByteBuffer.ListCloseLoginIDFlag = true;

            progressBar1.Visible = true;
            progressBar1.Maximum = ListCloseLoginID.Count();
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;

            Task.Factory.StartNew((Action)(() =>
            {
                try
                {
                    int Timeout = 0;
                    int ErrorCount = 0;
                    string Err = LanguageSwitching.ObtainTranslation("存在{0}个操作异常");
                    while (ListCloseLoginID.Count > 0)
                    {
                        System.Threading.Thread.Sleep(10);
                        if (ByteBuffer.ListCloseLoginIDFlag == true)
                        {
                            ByteBuffer.ListCloseLoginIDFlag = false;
                            // Mode 1 closes the login check for this unit and clears its
                            // LoginSwitch.
                            OpenOrCloseCurrentLogoin(ListCloseLoginID[0], 1);
                            ListCloseLoginID.Remove(ListCloseLoginID[0]);
                            progressBar1.Value = progressBar1.Maximum - ListCloseLoginID.Count();
                            Timeout = 0;
                        }

                        if (Common.ConnectionStatus == false)
                        {
                            ErrorCount = ListCloseLoginID.Count();
                            break;
                        }

                        Timeout++;
                        if (Timeout >= 500)
                        {
                            ErrorCount = ListCloseLoginID.Count();
                            break;
                        }
                    }

                    if (ErrorCount != 0)
                    {
                        Err = string.Format(Err, ErrorCount);

                        System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!") + Err, "Tip");
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!"), "Tip");
                    }
                    progressBar1.Visible = false;
                    ListCloseLoginID.Clear();
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "捕获异常 位置：0025");
                }
            }), TaskCreationOptions.LongRunning);
        }

        //单元开启IC卡
        private void openic_s_Click(object sender, EventArgs e)
        {
            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return;
            }
            if (ListOpenICID.Count > 0)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("数据仍在处理中,请勿频繁操作!"), "Tip");
                return;
            }

            ListOpenICID.Clear();

            for (int i = 0; i < listView_UserData.Items.Count; i++)
            {
                if (listView_UserData.Items[i].Checked == true)
                {
                    string MicID = listView_UserData.Items[i].SubItems[1].Text;

                    // Queued IDs go through OpenOrCloseCurrentIC with mode 0, which sets ICSwitch
                    // to 1.
                    ListOpenICID.Add(MicID);
                }
            }

            ByteBuffer.ListOpenICIDFlag = true;

            progressBar1.Visible = true;
            progressBar1.Maximum = ListOpenICID.Count();
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;

            Task.Factory.StartNew((Action)(() =>
            {
                try
                {
                    int Timeout = 0;
                    int ErrorCount = 0;
                    string Err = LanguageSwitching.ObtainTranslation("存在{0}个操作异常");
                    while (ListOpenICID.Count > 0)
                    {
                        System.Threading.Thread.Sleep(10);
                        if (ByteBuffer.ListOpenICIDFlag == true)
                        {
                            ByteBuffer.ListOpenICIDFlag = false;
                            // Runs on the task thread; the IC buttons in the panel are not
                            // refreshed here.
                            OpenOrCloseCurrentIC(ListOpenICID[0], 0);
                            ListOpenICID.Remove(ListOpenICID[0]);
                            progressBar1.Value = progressBar1.Maximum - ListOpenICID.Count();
                            Timeout = 0;
                        }

                        if (Common.ConnectionStatus == false)
                        {
                            ErrorCount = ListOpenICID.Count();
                            break;
                        }
                        Timeout++;
                        if (Timeout >= 500)
                        {
                            ErrorCount = ListOpenICID.Count();
                            break;
                        }
                    }

                    if (ErrorCount != 0)
                    {
                        Err = string.Format(Err, ErrorCount);

                        System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!") + Err, "Tip");
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!"), "Tip");
                    }
                    progressBar1.Visible = false;
                    ListOpenICID.Clear();
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "捕获异常 位置：0026");
                }
            }), TaskCreationOptions.LongRunning);
        }

        //单元关闭IC卡
        private void closeic_s_Click(object sender, EventArgs e)
        {
            if (Common.ConnectionStatus == false)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return;
            }
            if (ListCloseICID.Count > 0)
            {
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("数据仍在处理中,请勿频繁操作!"), "Tip");
                return;
            }

            ListCloseICID.Clear();

            for (int i = 0; i < listView_UserData.Items.Count; i++)
            {
                if (listView_UserData.Items[i].Checked == true)
                {
                    string MicID = listView_UserData.Items[i].SubItems[1].Text;

                    // Queued IDs go through OpenOrCloseCurrentIC with mode 1, which sets ICSwitch
                    // to 0.
                    ListCloseICID.Add(MicID);
                }
            }


            ByteBuffer.ListCloseICIDFlag = true;

            progressBar1.Visible = true;
            progressBar1.Maximum = ListCloseICID.Count();
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;

            Task.Factory.StartNew((Action)(() =>
            {
                try
                {
                    int Timeout = 0;
                    int ErrorCount = 0;
                    string Err = LanguageSwitching.ObtainTranslation("存在{0}个操作异常");
                    while (ListCloseICID.Count > 0)
                    {
                        System.Threading.Thread.Sleep(10);
                        if (ByteBuffer.ListCloseICIDFlag == true)
                        {
                            ByteBuffer.ListCloseICIDFlag = false;

                            // The flag was cleared just above, so the next unit waits for
                            // ByteBuffer.ListCloseICIDFlag or the timeout.
                            OpenOrCloseCurrentIC(ListCloseICID[0], 1);
                            ListCloseICID.Remove(ListCloseICID[0]);
                            progressBar1.Value = progressBar1.Maximum - ListCloseICID.Count();
                            Timeout = 0;
                        }

                        if (Common.ConnectionStatus == false)
                        {
                            ErrorCount = ListCloseICID.Count();
                            break;
                        }
                        Timeout++;
                        if (Timeout >= 500)
                        {
                            ErrorCount = ListCloseICID.Count();
                            break;
                        }
                    }

                    if (ErrorCount != 0)
                    {
                        Err = string.Format(Err, ErrorCount);

                        System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!") + Err, "Tip");
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("操作执行完成!"), "Tip");
                    }
                    progressBar1.Visible = false;
                    ListCloseICID.Clear();
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "捕获异常 位置：0027");
                }
            }), TaskCreationOptions.LongRunning);
        }

        //删除已选ID
        private void DeleteSelectID_Click(object sender, EventArgs e)
        {
            // Works on checked rows, not the selected one, and has no connection check. It edits
            // the shared data and hands the IDs to Common.DeleteUsersDelegateFunc.
            List<int> DeleteListNumber = new List<int>();
            for (int i = 0; i < listView_UserData.Items.Count; i++)
            {
                if (listView_UserData.Items[i].Checked == true)
                {
                    string MicID = listView_UserData.Items[i].SubItems[1].Text;
                    try
                    {
                        // int.Parse runs before Add, so a non-numeric ID throws into the empty
                        // catch and that row is skipped entirely.
                        DeleteListNumber.Add(int.Parse(MicID));

                        foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
                        {
                            if (mOne.MicID.ToString() == MicID)
                            {
                                // Removes only the first entry with this ID. The immediate break
                                // keeps the foreach from moving on after the list has changed.
                                Common.TouchScreenManagementData.Remove(mOne);
                                break;
                            }
                        }

                    }
                    catch (Exception)
                    {

                    }
                }
            }

            // Called even when nothing was checked, with an empty list. The grid is then rebuilt
            // from the shortened data.
            Common.DeleteUsersDelegateFunc(DeleteListNumber);
            InitializedGridList();
        }

        private void BtnAddUser_Click(object sender, EventArgs e)
        {
            // Mode 0 opens the dialog for adding a user. Only an OK result reloads the data
            // through mRootNodeSingle and rebuilds the grid.
            AddedAndEditUsers mOne = new AddedAndEditUsers();
            mOne.mRootNodeSingle = mRootNodeSingle;
            mOne.SetWindowMode(0);
            if (DialogResult.OK == mOne.ShowDialog())
            {
                mRootNodeSingle.Reload_TouchScreenManagementData();
                InitializedGridList();
            }

        }

        private void BtnEdit_Click(object sender, EventArgs e)
        {

            // An empty or non-numeric ID box, or ID 0, ends the handler without opening the
            // dialog.
            int MicID = 0;
            try
            {
                MicID = int.Parse(UserMicID.Text);
            }
            catch
            {
                return;
            }
            if (MicID == 0)
                return;

            // The user details come from Common.QueryUserInformationDelegateFunc, but the loop
            // below overwrites the password with that of the local entry whose MicID matches mID.
            UserInformationdetails mUserInformation = Common.QueryUserInformationDelegateFunc(MicID);

            foreach (TouchScreenManagement mOne in Common.TouchScreenManagementData)
            {
                if (mUserInformation.mID == mOne.MicID)
                {
                    mUserInformation.mPassword = mOne.mPassword;
                }
            }


            AddedAndEditUsers mEditUsers = new AddedAndEditUsers();
            mEditUsers.mRootNodeSingle = mRootNodeSingle;
            // Mode 1 opens the dialog for editing, filled by InitEditData before it is shown.
            mEditUsers.SetWindowMode(1);
            mEditUsers.InitEditData(mUserInformation);

            if (DialogResult.OK == mEditUsers.ShowDialog())
            {
                // Only an OK result reloads the shared data and redraws the grid, so a cancelled
                // edit leaves the rows as they were.
                mRootNodeSingle.Reload_TouchScreenManagementData();
                InitializedGridList();
            }

        }
    }
}
