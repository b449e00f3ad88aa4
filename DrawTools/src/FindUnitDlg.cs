/*
 * Dialog that collects a search word and a match mode for unit lookup.
 */
using Code;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 查找单位：按单位编号或按姓名（Match 为 0 或 1，即 GraphicsList.SearchUnit 的 match）
	/// </summary>
	public class FindUnitDlg : NumberInputForm
	{
		public string Word;

		public int Match;

		public FindUnitDlg()
		{
			this.Text = LanguageHelper.get("find_unit_dlg_title");
			TextBox word = AddRow(LanguageHelper.get("find_unit_dlg_word"), new TextBox());
			ComboBox match = AddChoice(LanguageHelper.get("find_unit_dlg_match"),
				LanguageHelper.get("find_unit_dlg_by_id"),
				LanguageHelper.get("find_unit_dlg_by_name"));
			AddButtons(delegate
			{
				this.Word = word.Text;
				// SelectedIndex is -1 when nothing is chosen, and SearchUnit treats every value
				// other than 0 as a name search.
				this.Match = match.SelectedIndex;
			});
		}
	}
}
