/*
 * Builds the speaker group display settings form. InitFromData loads stored values into the
 * controls, and the confirm callback copies the controls into the public m-fields and font sizes.
 * The group list is filled from Common.GroupDataStructList at construction, and list indexes map
 * back to group_id.
 */
using Code;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 发言组显示设置：显示哪个发言组（Common.GroupDataStructList）、是否显示组的总发言时间、
	/// 标题和内容的字体大小
	/// </summary>
	public class SpeakGroupSetting : NumberInputForm
	{
		public int mGroupID;

		public int mDisplayTotalDuration;

		public int Title_Fontsize;

		public int mDrawAutoFontsize;

		private ComboBox group;

		private CheckBox totalDuration;

		private NumericUpDown titleFontsize;

		private NumericUpDown autoFontsize;

		public SpeakGroupSetting()
		{
			this.Text = LanguageSwitching.ObtainTranslation("显示设置");
			group = AddRow(LanguageSwitching.ObtainTranslation("选择发言组"), new ComboBox());
			group.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (GroupDataStruct item in Common.GroupDataStructList)
			{
				// 与 DrawSpeakGroup 一样，只有“未分配”组的名字要翻译
				group.Items.Add(item.group_name == "未分配" ? LanguageSwitching.ObtainTranslation(item.group_name) : item.group_name);
			}
			totalDuration = AddRow(LanguageSwitching.ObtainTranslation("显示组计时"), new CheckBox());
			titleFontsize = AddRow(LanguageSwitching.ObtainTranslation("标题字体大小"), 1, 100, 16);
			autoFontsize = AddRow(LanguageSwitching.ObtainTranslation("内容字体大小"), 1, 100, 13);
			AddButtons(delegate
			{
				// The list index is mapped back through Common.GroupDataStructList, so that list
				// must be unchanged since construction; with nothing selected the previous
				// mGroupID is kept.
				mGroupID = group.SelectedIndex >= 0 ? Common.GroupDataStructList[group.SelectedIndex].group_id : mGroupID;
				mDisplayTotalDuration = totalDuration.Checked ? 1 : 0;
				Title_Fontsize = (int)titleFontsize.Value;
				mDrawAutoFontsize = (int)autoFontsize.Value;
			});
		}

		public void InitFromData(int groupId, int displayTotalDuration, int titleFontsize, int drawAutoFontsize)
		{
			mGroupID = groupId;
			// FindIndex gives -1 for an unknown ID, which leaves no group selected.
			group.SelectedIndex = Common.GroupDataStructList.FindIndex(g => g.group_id == groupId);
			totalDuration.Checked = displayTotalDuration == 1;
			// Sizes are clamped to the 1 to 100 range of the boxes, e.g. 0 becomes 1.
			this.titleFontsize.Value = System.Math.Max(1, System.Math.Min(100, titleFontsize));
			autoFontsize.Value = System.Math.Max(1, System.Math.Min(100, drawAutoFontsize));
		}
	}
}
