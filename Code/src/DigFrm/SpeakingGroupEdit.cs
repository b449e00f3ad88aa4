/*
 * Edits one speaking group in a dialog. SetGroupData loads a GroupDataStruct into the name, mode,
 * countdown and color controls. Btn_OK_Click copies the edited values back into that held copy and
 * swaps it into Common.GroupDataStructList by group_id, then closes. The color travels as an
 * "A,R,G,B" text string: the picker writes it and SetGroupData parses it. The countdown box
 * accepts only digits and is enabled only for the third mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Code.DigFrm
{
    /// <summary>
    /// 组编辑实现类
    /// </summary>
    public partial class SpeakingGroupEdit : Form
    {
        /// <summary>
        /// Working copy of the group being edited. SetGroupData fills it, and the color picker and
        /// Btn_OK_Click change it. It reaches the shared list only on OK.
        /// </summary>
        private GroupDataStruct mGroupData;
        /// <summary>
        /// 构造函数
        /// </summary>
        public SpeakingGroupEdit()
        {
            InitializeComponent();
            // Starts disabled because the default mode, index 0, has no countdown;
            // GroupModeData_SelectedIndexChanged keeps this in step afterwards.
            GroupCountdownData.Enabled = false;

            //添加组的选项
            GroupModeData.Items.Add(LanguageSwitching.ObtainTranslation("不记录发言计时"));
            GroupModeData.Items.Add(LanguageSwitching.ObtainTranslation("记录发言计时"));
            GroupModeData.Items.Add(LanguageSwitching.ObtainTranslation("发言倒计时"));
            // The item indices 0, 1 and 2 are the stored group_mode values, so the order of the
            // adds matters.
            GroupModeData.SelectedIndex = 0;


            GroupCountdownData.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
 
        }

        /// <summary>
        /// 设置组的信息
        /// </summary>
        /// <param name="tGroupData">组数据</param>
        public void SetGroupData(GroupDataStruct tGroupData)
        {

            mGroupData = tGroupData;

            // The default group name is stored untranslated and shown through the translation
            // lookup; other names are shown as stored.
            if (mGroupData.group_name == "未分配")
            {
                GroupNameData.Text = LanguageSwitching.ObtainTranslation(mGroupData.group_name);
            }
            else
            {
                GroupNameData.Text = mGroupData.group_name;
            }

            // Setting SelectedIndex fires GroupModeData_SelectedIndexChanged, which enables or
            // disables the countdown box to match the loaded mode. A group_mode outside 0–2
            // throws.
            GroupModeData.SelectedIndex = mGroupData.group_mode;
            GroupCountdownData.Text = mGroupData.group_countdown.ToString();

            // Parses "A,R,G,B" text, e.g. "255,205,92,92" gives FromArgb(255,205,92,92). Any other
            // part count keeps the current back color, and a non-numeric part makes int.Parse
            // throw.
            string[] colors = this.mGroupData.group_color.Split(',');
            if (colors.Length == 4)
            {
                //ARGB
                int a = int.Parse(colors[0]);
                int r = int.Parse(colors[1]);
                int g = int.Parse(colors[2]);
                int b = int.Parse(colors[3]);

                this.GroupColorData.BackColor = Color.FromArgb(a,r,g,b);
            }

        }

        /// <summary>
        /// 输入框的回调函数，实现输入框只输入数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar))
            {
                string reg = @"^\d*$";
                Regex r = new Regex(reg);
                // Tests the text as it would read with the key appended: "12" plus '5' gives
                // "125", which matches, while "12a" fails and Handled drops the key. Control keys
                // such as Backspace skip this test.
                bool res = r.IsMatch(GroupCountdownData.Text + e.KeyChar.ToString());
                if (!res)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 组模式改变回调，限制选择哪些输入控件是可用的
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupModeData_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only mode 2 uses a countdown, so only it enables the box.
            if (GroupModeData.SelectedIndex == 0)
            {
                GroupCountdownData.Enabled = false;
            }
            else if (GroupModeData.SelectedIndex == 1)
            {
                GroupCountdownData.Enabled = false;
            }
            else if (GroupModeData.SelectedIndex == 2)
            {
                GroupCountdownData.Enabled = true;
                
            }
        }

        /// <summary>
        /// 点击确定按钮的回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_OK_Click(object sender, EventArgs e)
        {
            mGroupData.group_name = GroupNameData.Text;
            mGroupData.group_mode = GroupModeData.SelectedIndex;


            try
            {
                // Empty or non-numeric text, or a number past int range such as "99999999999",
                // throws and is stored as 0.
                mGroupData.group_countdown = int.Parse(GroupCountdownData.Text);
            }
            catch (Exception)
            {
                mGroupData.group_countdown = 0;
            }

            // Gives the saved group a member list even when the loaded one had none.
            if(mGroupData.group_memberlist == null)
            {
                mGroupData.group_memberlist = new List<int>();
            }

            //刷新到外层窗口数据
            foreach(GroupDataStruct gd in Common.GroupDataStructList)
            {
                // Removes the entry with the same group_id and appends the edited copy, so the
                // group moves to the end of the list. The break leaves the loop as soon as the
                // list changes. If no id matches, nothing is saved.
                if(gd.group_id == mGroupData.group_id)
                {
                    Common.GroupDataStructList.Remove(gd);
                    Common.GroupDataStructList.Add(mGroupData);
                    break;
                }
            }


            this.Close();
        }

        /// <summary>
        /// 颜色框实现窗口选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupColorData_MouseClick(object sender, MouseEventArgs e)
        {
            ColorDialog colorDlg = new ColorDialog();

            DialogResult result = colorDlg.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                //A,R,G,B
                this.mGroupData.group_color = colorDlg.Color.A.ToString() + "," +colorDlg.Color.R.ToString() + ",";
                // Opaque white becomes "255,255,255,255", the format SetGroupData parses.
                // Cancelling the picker keeps the old color.
                this.mGroupData.group_color += colorDlg.Color.G.ToString() + ","+ colorDlg.Color.B.ToString();
                this.GroupColorData.BackColor = Color.FromArgb(colorDlg.Color.A, colorDlg.Color.R, colorDlg.Color.G, colorDlg.Color.B);
            }
        }

        /// <summary>
        /// 加载界面回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpeakingGroupEdit_Load(object sender, EventArgs e)
        {
            // Replaces the designer's Chinese captions with translated ones on load.
            this.Text = LanguageSwitching.ObtainTranslation("编辑组");

            this.GroupName.Text = LanguageSwitching.ObtainTranslation("组名称");
            this.GroupMode.Text = LanguageSwitching.ObtainTranslation("组模式");
            this.GroupCountdown.Text = LanguageSwitching.ObtainTranslation("组倒计时");
            this.GroupColor.Text = LanguageSwitching.ObtainTranslation("组颜色");


            this.Btn_OK.Text = LanguageSwitching.ObtainTranslation("确定");
        }
    }
}
