/*
 * Asks which statistic a result template shows and whether it is drawn as a bar or a pie chart;
 * the confirm callback turns the two selected indexes into ControlType and IsPie.
 */
using Code;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 结果模板：选择统计的内容（投票、选举、评级、签到）和图表样式（柱状图或饼图）
	/// </summary>
	public class SelectTemplateFrm : NumberInputForm
	{
		/// <summary>
		/// 与列表顺序对应的模板类型
		/// </summary>
		private static readonly string[] types = { "投票", "选举", "评级", "签到" };

		public string ControlType;

		public bool IsPie;

		public SelectTemplateFrm()
		{
			this.Text = LanguageHelper.get("select_template_frm_title");
			ComboBox type = AddChoice(LanguageHelper.get("select_template_frm_type"),
				LanguageHelper.get("button_set_cb_vote"),
				LanguageHelper.get("button_set_cb_xuanju"),
				LanguageHelper.get("button_set_cb_pj"),
				LanguageHelper.get("button_set_cb_sign"));
			ComboBox chart = AddChoice(LanguageHelper.get("select_template_frm_chart"),
				LanguageHelper.get("select_template_frm_histogram"),
				LanguageHelper.get("select_template_frm_pie"));
			AddButtons(delegate
			{
				// The type list is built in the same order as types, so its selected index picks
				// the matching type name.
				this.ControlType = types[type.SelectedIndex];
				this.IsPie = chart.SelectedIndex == 1;
			});
		}
	}
}
