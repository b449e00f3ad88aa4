/*
 * Dialog for voting-analysis display settings: a drop-down for the grouping mode plus two font
 * sizes. InitFromData fills the controls, and only the OK callback passed to AddButtons copies
 * control values back into the public fields.
 */
using Code;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 表决分析显示设置：按哪项人员信息分组统计（与 DrawVotingAnalysis 的 mAnalysis_Mode 0..11 对应），
	/// 标题和内容的字体大小
	/// </summary>
	public class VotingAnalysisSetting : NumberInputForm
	{
		/// <summary>
		/// 分析方式的名字，下标即 Analysis_Mode，文字与 DrawVotingAnalysis 标题里的相同
		/// </summary>
		private static readonly string[] modes = { "未分配", "性别", "类型：", "语言：", "民族：", "单位", "部门", "职务", "党派：", "区域", "宗教：", "组别：" };

		public int Analysis_Mode;

		public int Title_Fontsize;

		public int DrawAutoFontsize;

		private ComboBox mode;

		private NumericUpDown titleFontsize;

		private NumericUpDown autoFontsize;

		public VotingAnalysisSetting()
		{
			this.Text = LanguageSwitching.ObtainTranslation("显示设置");
			mode = AddRow(LanguageHelper.get("Global_AnalysisMode"), new ComboBox());
			mode.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (string item in modes)
			{
				// Trailing ASCII or full-width colons are stripped, so list entries read as plain
				// names while indices still match modes.
				mode.Items.Add(LanguageSwitching.ObtainTranslation(item).TrimEnd(':', '：'));
			}
			titleFontsize = AddRow(LanguageSwitching.ObtainTranslation("标题字体大小"), 1, 100, 16);
			autoFontsize = AddRow(LanguageSwitching.ObtainTranslation("内容字体大小"), 1, 100, 12);
			// The public fields keep their previous values unless this callback runs.
			AddButtons(delegate
			{
				Analysis_Mode = mode.SelectedIndex;
				Title_Fontsize = (int)titleFontsize.Value;
				DrawAutoFontsize = (int)autoFontsize.Value;
			});
		}

		public void InitFromData(int analysisMode, int titleFontsize, int drawAutoFontsize)
		{
			// Out-of-range modes such as -1 or 12 fall back to index 0.
			mode.SelectedIndex = analysisMode >= 0 && analysisMode < modes.Length ? analysisMode : 0;
			// Setting NumericUpDown.Value outside its range throws, so sizes are clamped to 1..100
			// first; 150 becomes 100 and 0 becomes 1.
			this.titleFontsize.Value = System.Math.Max(1, System.Math.Min(100, titleFontsize));
			autoFontsize.Value = System.Math.Max(1, System.Math.Min(100, drawAutoFontsize));
		}
	}
}
