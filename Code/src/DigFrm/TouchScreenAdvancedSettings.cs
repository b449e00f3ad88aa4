/*
 * Lets the user pick one avatar, one nation flag and whether names are shown. On OK it applies
 * them to every touch screen unit and queues one hex command string. The constructor fills
 * AvatarList with "0"–"8" and NationalList with "99"–"305" and makes both lists owner-drawn. The
 * DrawItem handlers paint the image-list entry whose index equals the item index, with a caption.
 * button1_Click turns the chosen values into two-digit hex and inserts them, with a name-display
 * flag, into the command added to Common.SendDataList. A letter key pressed in the nation list
 * jumps to a fixed index.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Code.DigFrm
{
    /// <summary>
    /// 触控端高级设置实现类
    /// </summary>
    public partial class TouchScreenAdvancedSettings : Form
    {//由头像，国籍，背景等高级设置
        /// <summary>
        /// Used only for IDtothecountryName, which captions each flag in NationalList_DrawItem; the
        /// images themselves come from static UnitManagement members.
        /// </summary>
        private UnitManagement unitManagement;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="mUnitManagement"></param>
        public TouchScreenAdvancedSettings(UnitManagement mUnitManagement)
        {
            InitializeComponent();

            // Runs before InitLangaue, so the explicit translations set there are the captions
            // left in place.
            LanguageHelper.SetLang(LanguageHelper.LANG, this, this.GetType(), false);
            InitLangaue();

            unitManagement = mUnitManagement;

            //初始化控件的数据
            for (int i = 0; i <= 8; i++)
            {
                // Nine avatars with texts "0" to "8"; item index equals the text, which is later
                // parsed as the avatar number.
                this.AvatarList.Items.Add(i.ToString());
            }

            for (int i = 99; i <= 305; i++)
            {
                // 207 items with texts "99" to "305", so index k holds the text 99 + k and draws
                // flag image k; e.g. index 0 is "99".
                this.NationalList.Items.Add(i.ToString());
            }

            AvatarList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // Each row is 90 pixels tall to fit the avatar image with a caption below it. With
            // IntegralHeight off and MaxDropDownItems 3, the drop-down shows up to three such
            // rows.
            AvatarList.ItemHeight = 90;
            AvatarList.DrawMode = DrawMode.OwnerDrawFixed;
            AvatarList.IntegralHeight = false;
            AvatarList.MaxLength = 3;
            AvatarList.MaxDropDownItems = 3;//最大的下拉项目数量
            // Works only after the items are added. It gives an initial selection, so
            // button1_Click always has a SelectedIndex to read.
            AvatarList.SelectedIndex = 0;


            NationalList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // Flag rows are 70 pixels tall, sized for a flag with a country name beneath.
            NationalList.ItemHeight = 70;
            NationalList.DrawMode = DrawMode.OwnerDrawFixed;
            NationalList.IntegralHeight = false;
            NationalList.MaxLength = 3;
            NationalList.MaxDropDownItems = 3;//最大的下拉项目数量
            NationalList.SelectedIndex = 0;
        }

        /// <summary>
        /// 初始化语言
        /// </summary>
        private void InitLangaue()
        {
            // Each caption is looked up by its Chinese designer text.
            this.Text = LanguageSwitching.ObtainTranslation("全局设置");

            this.label5.Text = LanguageSwitching.ObtainTranslation("头像");

            this.label2.Text = LanguageSwitching.ObtainTranslation("国家");

            this.ShowName.Text = LanguageSwitching.ObtainTranslation("显示名字");
            this.HideName.Text = LanguageSwitching.ObtainTranslation("不显示名字");

            this.button1.Text = LanguageSwitching.ObtainTranslation("确定");

        }

        /// <summary>
        /// 绘制头像下拉项的回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AvatarList_DrawItem(object sender, DrawItemEventArgs e)
        {
            //参数无效处理
            if (e.Index < 0) return;

            // Only AvatarList is drawn here; any other sender leaves the row unpainted.
            ComboBox _combobox = sender as ComboBox;
            if (_combobox == null) return;
            if (_combobox == this.AvatarList)//绘制自定义的头像下拉列表
            {
                Graphics g = e.Graphics;//获取当前单元的Graphics对象
                Rectangle r = e.Bounds;//获取当前单元的矩形区域
                Size itemSize = UnitManagement.AvatarListImage.ImageSize;//头像宽高

                // Both branches paint the same row: a white background, avatar image e.Index at
                // the top-left, and the translated default label plus the item text 12 pixels
                // above the bottom. With 90-pixel rows the caption starts at Top + 78.
                if (e.State == (DrawItemState.NoAccelerator | DrawItemState.NoFocusRect))
                {
                    //绘制当前控件与文本的背景
                    e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), r);

                    //绘制加载的图片
                    UnitManagement.AvatarListImage.Draw(e.Graphics, r.Left, r.Top, e.Index);

                    //绘制文本
                    e.Graphics.DrawString(LanguageSwitching.ObtainTranslation("默认 ") + _combobox.Items[e.Index].ToString(), _combobox.Font, new SolidBrush(System.Drawing.Color.Black), r.Left + 2,r.Top+ r.Height-12);
                    e.DrawFocusRectangle();//绘制焦点虚线
                }
                else
                {
                    //绘制当前控件与文本的背景
                    e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), r);

                    //绘制加载的图片
                    UnitManagement.AvatarListImage.Draw(e.Graphics, r.Left, r.Top, e.Index);

                    //绘制文本
                    e.Graphics.DrawString(LanguageSwitching.ObtainTranslation("默认 ") + _combobox.Items[e.Index].ToString(), _combobox.Font, new SolidBrush(System.Drawing.Color.Black), r.Left + 2, r.Top + r.Height - 12);
                    e.DrawFocusRectangle();//绘制焦点虚线
                }
            }
        }

        /// <summary>
        /// 绘制国家下拉项的回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NationalList_DrawItem(object sender, DrawItemEventArgs e)
        {
            //参数无效处理
            if (e.Index < 0) return;

            // Only NationalList is drawn here; any other sender leaves the row unpainted.
            ComboBox _combobox = sender as ComboBox;
            if (_combobox == null) return;
            if (_combobox == this.NationalList)//绘制自定义的国家下拉列表
            {
                Graphics g = e.Graphics;//获取当前单元的Graphics对象
                Rectangle r = e.Bounds;//获取当前单元的矩形区域
                Size itemSize = UnitManagement.NationalListImage.ImageSize;//国旗宽高

                // Both branches paint a white background, then the country name for the item text
                // 15 pixels above the bottom (Top + 55 for 70-pixel rows), then flag image e.Index
                // at Top + 5. The flag is drawn last, so it covers the text where they overlap.
                if (e.State == (DrawItemState.NoAccelerator | DrawItemState.NoFocusRect))
                {
                    //绘制当前控件与文本的背景
                    e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), r);

                    //绘制文本
                    e.Graphics.DrawString(unitManagement.IDtothecountryName(_combobox.Items[e.Index].ToString()), _combobox.Font, new SolidBrush(System.Drawing.Color.Black), r.Left, r.Top + r.Height - 15);

                    //绘制加载的图片
                    UnitManagement.NationalListImage.Draw(e.Graphics, r.Left, r.Top + 5, e.Index);

                    e.DrawFocusRectangle();//绘制焦点虚线
                }
                else
                {
                    //绘制当前控件与文本的背景
                    e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), r);

                    //绘制文本
                    e.Graphics.DrawString(unitManagement.IDtothecountryName(_combobox.Items[e.Index].ToString()), _combobox.Font, new SolidBrush(System.Drawing.Color.Black), r.Left, r.Top + r.Height - 15);

                    //绘制加载的图片
                    UnitManagement.NationalListImage.Draw(e.Graphics, r.Left, r.Top + 5, e.Index);

                    e.DrawFocusRectangle();//绘制焦点虚线
                }
            }
        }

        /// <summary>
        /// 点击确定
        /// </summary>
        /// <param name="sender">从事件源传递参数;发送者是控制事件</param>
        /// <param name="e">事件参数</param>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!Common.ConnectionStatus)
            {
                // Nothing is applied or queued while disconnected, and the dialog stays open.
                System.Windows.MessageBox.Show(LanguageSwitching.ObtainTranslation("当前网络处于断开，请连接网络再操作！"), "Tip");
                return;
            }

            string mpicNum = "";
            string mCountryNum = "";

            // Every unit gets the same avatar, nation and a background of 0. The hex strings are
            // rebuilt from those same values on each pass, so after the loop they hold the
            // selection. With no units both strings stay empty.
            foreach (TouchScreenManagement s in Common.TouchScreenManagementData)
            {
                s.MicAvatar = int.Parse(AvatarList.Items[AvatarList.SelectedIndex].ToString());
                // The nation number is the item text minus 98, which is the selected index plus 1:
                // "99" becomes 1 and "305" becomes 207.
                s.MicNation = int.Parse(NationalList.Items[NationalList.SelectedIndex].ToString()) - 98;
                s.MicBackground = 0;

                //转换为十六进制
                mpicNum = Convert.ToString(Convert.ToInt32(s.MicAvatar), 16).PadLeft(2, '0').ToUpper();//图片
                // Each value becomes two uppercase hex digits with a leading zero pad: avatar 8
                // gives "08" and nation 207 gives "CF". No value here exceeds 207, so neither
                // string grows past two digits.
                mCountryNum = Convert.ToString(Convert.ToInt32(s.MicNation), 16).PadLeft(2, '0').ToUpper();//国家
            }

            string data = "";
            // The two command forms differ in one byte only, FF when names are hidden and FE when
            // shown. For example, avatar 3 and nation 1 with names hidden give
            // "000A06000FFF0301FFFFFCFC".
            if (HideName.Checked)//不显示名字
            {
                data = string.Format("000A06000FFF{0}{1}FFFFFCFC", mpicNum, mCountryNum);
            }
            else
            {
                data = string.Format("000A06000FFF{0}{1}FFFEFCFC", mpicNum, mCountryNum);
            }

            //发送指令
            Common.SendDataList.Add(data);

            this.Close();
        }

        /// <summary>
        /// 点击显示名字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowName_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton _check = sender as RadioButton;
            if (_check != null && _check == this.ShowName && _check.Checked)
            {
            }
        }

        /// <summary>
        /// 点击不显示名字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HideName_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton _check = sender as RadioButton;
            if (_check != null && _check == this.HideName && _check.Checked)
            {
            }
        }

        /// <summary>
        /// 国家下拉框实现首字母检索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NationalList_KeyDown(object sender, KeyEventArgs e)
        {
            //阿 1
            //巴 14
            //赤 31
            //大 50
            //俄 54
            //佛 64
            //冈 68
            //古 81
            //哈 84
            //吉 92
            //卡 95 克
            //拉 102
            //马 110
            //诺 129
            //欧 139
            //帕 140
            //乔 151
            //瑞 152
            //萨 155
            //汤 180
            //乌 191
            //希 198
            //夏 202
            //西 204
            //中 205
            switch (e.KeyCode)
            {
                // Each letter selects a fixed NationalList index, the same indices listed in the
                // comment above; pressing C selects index 31, whose text is "130". X and Y both go
                // to 204, and keys outside A–Z leave the selection unchanged.
                case Keys.A:
                    NationalList.SelectedIndex = 1;
                    break;
                case Keys.B:
                    NationalList.SelectedIndex = 14;
                    break;
                case Keys.C:
                    NationalList.SelectedIndex = 31;
                    break;
                case Keys.D:
                    NationalList.SelectedIndex = 50;
                    break;
                case Keys.E:
                    NationalList.SelectedIndex = 54;
                    break;
                case Keys.F:
                    NationalList.SelectedIndex = 64;
                    break;
                case Keys.G:
                    NationalList.SelectedIndex = 68;
                    break;
                case Keys.H:
                    NationalList.SelectedIndex = 81;
                    break;
                case Keys.I:
                    NationalList.SelectedIndex = 84;
                    break;
                case Keys.J:
                    NationalList.SelectedIndex = 92;
                    break;
                case Keys.K:
                    NationalList.SelectedIndex = 95;
                    break;
                case Keys.L:
                    NationalList.SelectedIndex = 102;
                    break;
                case Keys.M:
                    NationalList.SelectedIndex = 110;
                    break;
                case Keys.N:
                    NationalList.SelectedIndex = 129;
                    break;
                case Keys.O:
                    NationalList.SelectedIndex = 139;
                    break;
                case Keys.P:
                    NationalList.SelectedIndex = 140;
                    break;
                case Keys.Q:
                    NationalList.SelectedIndex = 151;
                    break;
                case Keys.R:
                    NationalList.SelectedIndex = 152;
                    break;
                case Keys.S:
                    NationalList.SelectedIndex = 155;
                    break;
                case Keys.T:
                    NationalList.SelectedIndex = 180;
                    break;
                case Keys.U:
                    NationalList.SelectedIndex = 191;
                    break;
                case Keys.V:
                    NationalList.SelectedIndex = 198;
                    break;
                case Keys.W:
                    NationalList.SelectedIndex = 202;
                    break;
                case Keys.X:
                    NationalList.SelectedIndex = 204;
                    break;
                case Keys.Y:
                    NationalList.SelectedIndex = 204;
                    break;
                case Keys.Z:
                    NationalList.SelectedIndex = 205;
                    break;
            }
        }
    }
}
