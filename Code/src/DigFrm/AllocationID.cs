/*
 * Dialog that assigns units to one group. SetGroupData must be called first with the group to
 * edit; it lists every unit ID found either in the touch-screen unit list or in any group, checked
 * where the unit already belongs to that group. On OK each checked unit is moved into the group
 * from wherever it was, and each unchecked former member is handed to group 0. The shared
 * Common.GroupDataStructList is changed in place, and then Common.AnalyzeGroupDataStructList runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Code;

namespace Code.DigFrm
{
    /// <summary>
    /// 分配组成员：列出当前会议的单元（及已在各组中的单元号），勾选的为本组成员。
    /// 确定后勾选的单元移入本组（离开原来的组），取消勾选的本组成员回到 0 组
    /// </summary>
    public class AllocationID : Form
    {
        private CheckedListBox listMembers;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Group being edited; it stays null until SetGroupData, which the OK handler relies on.
        /// </summary>
        private GroupDataStruct mGroupData;

        public AllocationID()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 要分配成员的组
        /// </summary>
        public void SetGroupData(GroupDataStruct group)
        {
            mGroupData = group;
            this.Text = LanguageSwitching.ObtainTranslation("分配组成员") + " - " + GroupName(group);
            if (RootNodeSingle.GetInstance().CurMeet != null)
            {
                // Reloads the unit list only while a meeting is open; otherwise the existing list
                // is used.
                RootNodeSingle.GetInstance().Reload_TouchScreenManagementData();
            }
            IEnumerable<int> ids = Common.TouchScreenManagementData.Select(t => t.MicID)
                .Concat(Common.GroupDataStructList.SelectMany(g => g.group_memberlist));
            listMembers.Items.Clear();
            // Distinct drops IDs present both as a unit and as a group member, and the list is
            // sorted by ID.
            foreach (int id in ids.Distinct().OrderBy(id => id))
            {
                listMembers.Items.Add(new Member { ID = id }, group.group_memberlist.Contains(id));
            }
        }

        //列表项：单元号、姓名、所在组
        private class Member
        {
            public int ID;
            public override string ToString()
            {
                // Evaluated whenever the list draws the item, so it shows the group from the
                // current lists; e.g. unit 3 named "X" in group "A" shows "3 X (A)", and a unit
                // with no name and no group shows just "3".
                GroupDataStruct group = Common.GroupDataStructList.FirstOrDefault(g => g.group_memberlist.Contains(ID));
                string name = Common.GetUnitName(ID);
                return ID + (name == "" ? "" : " " + name) + (group == null ? "" : " (" + GroupName(group) + ")");
            }
        }

        private static string GroupName(GroupDataStruct group)
        {
            // Only the default group name is translated; other groups show their name as typed.
            return group.group_name == "未分配" ? LanguageSwitching.ObtainTranslation(group.group_name) : group.group_name;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            GroupDataStruct group0 = Common.GroupDataStructList.FirstOrDefault(g => g.group_id == 0);
            for (int i = 0; i < listMembers.Items.Count; i++)
            {
                int id = ((Member)listMembers.Items[i]).ID;
                if (listMembers.GetItemChecked(i))
                {
                    foreach (GroupDataStruct group in Common.GroupDataStructList)
                    {
                        // Removing the ID from every group, this one included, keeps each ID in
                        // one group and prevents a duplicate here.
                        group.group_memberlist.Remove(id);
                    }
                    mGroupData.group_memberlist.Add(id);
                }
                else if (mGroupData.group_memberlist.Remove(id) && group0 != null && group0 != mGroupData)
                {
                    // An unchecked unit that was in this group goes to group 0; if there is no
                    // group 0, or this is group 0, it simply leaves the group. Unchecked units
                    // that were not members are left alone.
                    group0.group_memberlist.Add(id);
                }
            }
            Common.AnalyzeGroupDataStructList();
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.listMembers = new CheckedListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // listMembers
            this.listMembers.CheckOnClick = true;
            this.listMembers.Location = new Point(12, 12);
            this.listMembers.Size = new Size(300, 340);
            // btnOK
            this.btnOK.Location = new Point(122, 362);
            this.btnOK.Size = new Size(90, 30);
            this.btnOK.Text = LanguageSwitching.ObtainTranslation("确定");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(222, 362);
            this.btnCancel.Size = new Size(90, 30);
            this.btnCancel.Text = LanguageSwitching.ObtainTranslation("取消");
            // AllocationID
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 404);
            this.Controls.Add(this.listMembers);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Arial", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = LanguageSwitching.ObtainTranslation("分配组成员");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
