/*
 * Shows the shared Common.GroupDataStructList as a table of speaking groups and lets the user add,
 * delete or edit a group, or edit its members. Each button handler either opens a modal dialog or
 * changes the shared list directly. It then calls InitSpkingGroupData, which re-sorts the list by
 * group_id and rebuilds every row. Rows map back to groups through the id text in their first
 * column. Group 0 is a fallback: it cannot be deleted, and it receives the members of any group
 * that is deleted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Code.DigFrm
{
    public class SpeakingGroup : Form
    {
        private ListView SpkingGroupData;
        private ColumnHeader Group_ID;
        private ColumnHeader Group_Name;
        private ColumnHeader Group_Mode;
        private ColumnHeader Group_Countdown;
        private ColumnHeader Group_Memberlist;
        private Button Group_Add;
        private Button Group_Delete;
        private Button Group_Edit;
        private Button Group_EditList;

        private System.ComponentModel.IContainer components = null;

        public SpeakingGroup()
        {
            InitializeComponent();
            // Attaching an image list that is 24 pixels tall makes the Details-view rows 24 pixels
            // high.
            ImageList imageList = new ImageList();
            imageList.ImageSize = new System.Drawing.Size(1, 24);
            SpkingGroupData.SmallImageList = imageList;
            SpkingGroupData.OwnerDraw = false;
            InitSpkingGroupData();
        }

        /// <summary>
        /// Rebuilds all rows from Common.GroupDataStructList and sorts that shared list in place,
        /// so later readers of the list see the new order too. The cells are filled in column
        /// order: id, name, mode text, countdown and comma-joined member ids.
        /// </summary>
        public void InitSpkingGroupData()
        {
            SpkingGroupData.Items.Clear();
            // Sorts ascending by group_id, so ids 1, 0, 4 become 0, 1, 4.
            Common.GroupDataStructList.Sort((GroupDataStruct x, GroupDataStruct y) => x.group_id - y.group_id);
            foreach (GroupDataStruct group in Common.GroupDataStructList)
            {
                ListViewItem item = new ListViewItem();
                item.Text = group.group_id.ToString();
                // Only this reserved name goes through translation; any other name is shown
                // exactly as stored.
                if (group.group_name == "未分配")
                {
                    item.SubItems.Add(LanguageSwitching.ObtainTranslation(group.group_name));
                }
                else
                {
                    item.SubItems.Add(group.group_name);
                }
                // Mode values 0, 1 and 2 match the combo box indexes in SpeakingGroupAdd, and any
                // other value gets a generic label.
                if (group.group_mode == 0)
                {
                    item.SubItems.Add(LanguageSwitching.ObtainTranslation("不记录发言计时"));
                }
                else if (group.group_mode == 1)
                {
                    item.SubItems.Add(LanguageSwitching.ObtainTranslation("记录发言计时"));
                }
                else if (group.group_mode == 2)
                {
                    item.SubItems.Add(LanguageSwitching.ObtainTranslation("发言倒计时"));
                }
                else
                {
                    item.SubItems.Add(LanguageSwitching.ObtainTranslation("未知模式"));
                }
                item.SubItems.Add(group.group_countdown.ToString());
                // Joins member ids with commas, then strips the last comma: members 3 and 7 give
                // "3,7," and then "3,7". An empty member list leaves the cell empty.
                string memberText = "";
                foreach (int memberID in group.group_memberlist)
                {
                    memberText = memberText + memberID.ToString() + ",";
                }
                if (memberText != "")
                {
                    memberText = memberText.Substring(0, memberText.Length - 1);
                }
                item.SubItems.Add(memberText);
                // group_color holds "A,R,G,B", so "255,205,92,92" gives alpha 255, red 205, green
                // 92 and blue 92. A string without exactly four parts leaves the row's default
                // background.
                string[] colorParts = group.group_color.Split(',');
                if (colorParts.Length == 4)
                {
                    int alpha = int.Parse(colorParts[0]);
                    int red = int.Parse(colorParts[1]);
                    int green = int.Parse(colorParts[2]);
                    int blue = int.Parse(colorParts[3]);
                    item.BackColor = System.Drawing.Color.FromArgb(alpha, red, green, blue);
                }
                SpkingGroupData.Items.Add(item);
            }
        }

        /// <summary>
        /// Returns the largest group_id, or 0 for an empty list. SpeakingGroupAdd adds 1 to this
        /// value, so ids 0, 1, 4 lead to a new id of 5.
        /// </summary>
        public int GetGuoupMaxID()
        {
            int maxID = 0;
            foreach (GroupDataStruct group in Common.GroupDataStructList)
            {
                if (maxID <= group.group_id)
                {
                    maxID = group.group_id;
                }
            }
            return maxID;
        }

        /// <summary>
        /// Returns the first group with a matching id, or a default-constructed GroupDataStruct
        /// when none matches.
        /// </summary>
        public GroupDataStruct GetCurrentGroupDataStruct(int mGroupID)
        {
            GroupDataStruct groupData = new GroupDataStruct();
            foreach (GroupDataStruct group in Common.GroupDataStructList)
            {
                if (mGroupID == group.group_id)
                {
                    groupData = group;
                    break;
                }
            }
            return groupData;
        }

        private void Group_Add_Click(object sender, EventArgs e)
        {
            SpeakingGroupAdd groupAdd = new SpeakingGroupAdd();
            // The dialog appends the new group to the shared list itself, so the table is rebuilt
            // after the dialog closes whether or not a group was added.
            groupAdd.SetNewGroupID(GetGuoupMaxID());
            groupAdd.ShowDialog();
            InitSpkingGroupData();
        }

        /// <summary>
        /// Deletes the selected group after the user confirms, and moves its member ids into group
        /// 0.
        /// </summary>
        private void Group_Delete_Click(object sender, EventArgs e)
        {
            if (SpkingGroupData.SelectedItems.Count <= 0)
            {
                MessageBox.Show(LanguageHelper.get("sign_ist_frm_select_and_delete"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // Button2 makes No the default answer.
                DialogResult result = MessageBox.Show(string.Format(LanguageHelper.get("sign_ist_frm_delete_ask"), " "), "Tip", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                {
                    return;
                }
                int groupID = int.Parse(SpkingGroupData.SelectedItems[0].Text);
                // Group 0 is the group that receives members on delete, so deleting it is refused.
                if (groupID == 0)
                {
                    MessageBox.Show(LanguageSwitching.ObtainTranslation("禁止删除该发言组!"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // The loop breaks right after Remove, so the foreach never continues over the
                    // changed list.
                    List<int> memberList = new List<int>();
                    foreach (GroupDataStruct group in Common.GroupDataStructList)
                    {
                        if (group.group_id == groupID)
                        {
                            memberList = group.group_memberlist;
                            Common.GroupDataStructList.Remove(group);
                            break;
                        }
                    }
                    // Appends the removed group's members to group 0. If there is no group 0,
                    // those members are dropped along with the deleted group.
                    for (int index = 0; index < Common.GroupDataStructList.Count; index++)
                    {
                        if (Common.GroupDataStructList[index].group_id == 0)
                        {
                            foreach (int memberID in memberList)
                            {
                                Common.GroupDataStructList[index].group_memberlist.Add(memberID);
                            }
                            break;
                        }
                    }
                    Common.AnalyzeGroupDataStructList();
                    InitSpkingGroupData();
                }
            }
        }

        /// <summary>
        /// Passes the group of the selected row to the edit dialog, then rebuilds the table once
        /// that modal dialog closes.
        /// </summary>
        private void Group_Edit_Click(object sender, EventArgs e)
        {
            if (SpkingGroupData.SelectedItems.Count <= 0)
            {
                MessageBox.Show(LanguageSwitching.ObtainTranslation("请选择一项后在编辑"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                int groupID = int.Parse(SpkingGroupData.SelectedItems[0].Text);
                SpeakingGroupEdit groupEdit = new SpeakingGroupEdit();
                groupEdit.SetGroupData(GetCurrentGroupDataStruct(groupID));
                groupEdit.ShowDialog();
                InitSpkingGroupData();
            }
        }

        /// <summary>
        /// Same lookup and refresh as Group_Edit_Click, but opens the member-assignment dialog.
        /// </summary>
        private void Group_EditList_Click(object sender, EventArgs e)
        {
            if (SpkingGroupData.SelectedItems.Count <= 0)
            {
                MessageBox.Show(LanguageSwitching.ObtainTranslation("请选择一项后在编辑"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                int groupID = int.Parse(SpkingGroupData.SelectedItems[0].Text);
                AllocationID allocation = new AllocationID();
                allocation.SetGroupData(GetCurrentGroupDataStruct(groupID));
                allocation.ShowDialog();
                InitSpkingGroupData();
            }
        }

        /// <summary>
        /// Replaces the built-in caption texts with translated ones when the form loads.
        /// </summary>
        private void SpeakingGroup_Load(object sender, EventArgs e)
        {
            this.Text = LanguageSwitching.ObtainTranslation("发言组管理");
            Group_Add.Text = LanguageSwitching.ObtainTranslation("添加组");
            Group_Delete.Text = LanguageSwitching.ObtainTranslation("删除组");
            Group_Edit.Text = LanguageSwitching.ObtainTranslation("编辑组");
            Group_EditList.Text = LanguageSwitching.ObtainTranslation("编辑组成员");
            Group_ID.Text = LanguageSwitching.ObtainTranslation("序号");
            Group_Name.Text = LanguageSwitching.ObtainTranslation("组名称");
            Group_Mode.Text = LanguageSwitching.ObtainTranslation("组模式");
            Group_Countdown.Text = LanguageSwitching.ObtainTranslation("组倒计时");
            Group_Memberlist.Text = LanguageSwitching.ObtainTranslation("组成员");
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
        /// Creates the table with five columns in the order InitSpkingGroupData fills them, with
        /// single selection and full-row select. It also creates the four buttons and wires each to
        /// its click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.SpkingGroupData = new System.Windows.Forms.ListView();
            this.Group_ID = new System.Windows.Forms.ColumnHeader();
            this.Group_Name = new System.Windows.Forms.ColumnHeader();
            this.Group_Mode = new System.Windows.Forms.ColumnHeader();
            this.Group_Countdown = new System.Windows.Forms.ColumnHeader();
            this.Group_Memberlist = new System.Windows.Forms.ColumnHeader();
            this.Group_Add = new System.Windows.Forms.Button();
            this.Group_Delete = new System.Windows.Forms.Button();
            this.Group_Edit = new System.Windows.Forms.Button();
            this.Group_EditList = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SpkingGroupData
            // 
            this.SpkingGroupData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Group_ID,
            this.Group_Name,
            this.Group_Mode,
            this.Group_Countdown,
            this.Group_Memberlist});
            this.SpkingGroupData.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SpkingGroupData.FullRowSelect = true;
            this.SpkingGroupData.GridLines = true;
            this.SpkingGroupData.HideSelection = false;
            this.SpkingGroupData.Location = new System.Drawing.Point(12, 12);
            this.SpkingGroupData.MultiSelect = false;
            this.SpkingGroupData.Name = "SpkingGroupData";
            this.SpkingGroupData.Size = new System.Drawing.Size(1126, 597);
            this.SpkingGroupData.TabIndex = 1;
            this.SpkingGroupData.UseCompatibleStateImageBehavior = false;
            this.SpkingGroupData.View = System.Windows.Forms.View.Details;
            // 
            // Group_ID
            // 
            this.Group_ID.Text = "序号";
            this.Group_ID.Width = 63;
            // 
            // Group_Name
            // 
            this.Group_Name.Text = "组名称";
            this.Group_Name.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Group_Name.Width = 209;
            // 
            // Group_Mode
            // 
            this.Group_Mode.Text = "组模式";
            this.Group_Mode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Group_Mode.Width = 155;
            // 
            // Group_Countdown
            // 
            this.Group_Countdown.Text = "组倒计时";
            this.Group_Countdown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Group_Countdown.Width = 151;
            // 
            // Group_Memberlist
            // 
            this.Group_Memberlist.Text = "组成员";
            this.Group_Memberlist.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Group_Memberlist.Width = 539;
            // 
            // Group_Add
            // 
            this.Group_Add.Location = new System.Drawing.Point(560, 615);
            this.Group_Add.Name = "Group_Add";
            this.Group_Add.Size = new System.Drawing.Size(140, 31);
            this.Group_Add.TabIndex = 2;
            this.Group_Add.Text = "添加组";
            this.Group_Add.UseVisualStyleBackColor = true;
            this.Group_Add.Click += new System.EventHandler(this.Group_Add_Click);
            // 
            // Group_Delete
            // 
            this.Group_Delete.Location = new System.Drawing.Point(706, 615);
            this.Group_Delete.Name = "Group_Delete";
            this.Group_Delete.Size = new System.Drawing.Size(140, 31);
            this.Group_Delete.TabIndex = 3;
            this.Group_Delete.Text = "删除组";
            this.Group_Delete.UseVisualStyleBackColor = true;
            this.Group_Delete.Click += new System.EventHandler(this.Group_Delete_Click);
            // 
            // Group_Edit
            // 
            this.Group_Edit.Location = new System.Drawing.Point(852, 615);
            this.Group_Edit.Name = "Group_Edit";
            this.Group_Edit.Size = new System.Drawing.Size(140, 31);
            this.Group_Edit.TabIndex = 4;
            this.Group_Edit.Text = "编辑组";
            this.Group_Edit.UseVisualStyleBackColor = true;
            this.Group_Edit.Click += new System.EventHandler(this.Group_Edit_Click);
            // 
            // Group_EditList
            // 
            this.Group_EditList.Location = new System.Drawing.Point(998, 615);
            this.Group_EditList.Name = "Group_EditList";
            this.Group_EditList.Size = new System.Drawing.Size(140, 31);
            this.Group_EditList.TabIndex = 5;
            this.Group_EditList.Text = "编辑组成员";
            this.Group_EditList.UseVisualStyleBackColor = true;
            this.Group_EditList.Click += new System.EventHandler(this.Group_EditList_Click);
            // 
            // SpeakingGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1150, 651);
            this.Controls.Add(this.Group_EditList);
            this.Controls.Add(this.Group_Edit);
            this.Controls.Add(this.Group_Delete);
            this.Controls.Add(this.Group_Add);
            this.Controls.Add(this.SpkingGroupData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpeakingGroup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "发言组管理";
            this.Load += new System.EventHandler(this.SpeakingGroup_Load);
            this.ResumeLayout(false);

        }
    }
}
