/*
 * Dialog that chooses what a dynamic text shows: a main type and, for some main types, a sub type.
 * Parallel arrays hold the stored strings and the language keys shown in the lists, so a list
 * index maps straight to a stored string. Picking a main type refills the sub list, and OK writes
 * the strings at the selected indexes back to the text. The parameterless constructor only carries
 * the default font, colour, style and orientation.
 */
using Code;
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 动态文本。不带参数时只提供新动态文本的默认字体、颜色和样式（不显示）；
	/// 带动态文本时设置它显示的内容类型（大类和小类），确定后写回该文本。
	/// </summary>
	internal class NewTextDialog : NumberInputForm
	{
		/// <summary>
		/// 大类及其小类，与 BDigForm.OnUpdeDynamicText 等处按这些字符串匹配
		/// </summary>
		private static readonly string[] mainTypes = { "签到", "投票", "选举", "评级", "简介", "发言人" };
		/// <summary>
		/// Row i holds the sub types of mainTypes[i], and the last two main types have none.
		/// Positions must match subKeys row for row.
		/// </summary>
		private static readonly string[][] subTypes =
		{
			new[] { "已签到数", "未签到数" },
			new[] { "赞成票数", "弃权票数", "反对票数" },
			new[] { "第一人选数", "第二人选数", "第三人选数", "第四人选数", "第五人选数" },
			new[] { "第一级", "第二级", "第三级", "第四级", "第五级" },
			new string[0],
			new string[0]
		};
		/// <summary>
		/// Language keys for the list entries, in the same order as mainTypes.
		/// </summary>
		private static readonly string[] mainKeys =
		{
			"button_set_cb_sign", "button_set_cb_vote", "button_set_cb_xuanju", "button_set_cb_pj",
			"draw_text_dynamic_introduction", "draw_dynamic_speaker"
		};
		private static readonly string[][] subKeys =
		{
			new[] { "draw_histogram_already_sign", "draw_histogram_never_sign" },
			new[] { "draw_histogram_agree", "draw_histogram_giveup", "draw_histogram_disagree" },
			new[] { "draw_histogram_one_man", "draw_histogram_two_man", "draw_histogram_three_man", "draw_histogram_four_man", "draw_histogram_five_man" },
			new[] { "draw_histogram_one_level", "draw_histogram_two_level", "draw_histogram_three_level", "draw_histogram_four_level", "draw_histogram_five_level" },
			new string[0],
			new string[0]
		};

		public Font TheFont = new Font("Arial", 16);

		public Color TheColor = Color.Black;

		public int FontSyle;

		public bool ShowVertical;

		public NewTextDialog()
		{
		}

		public NewTextDialog(DrawTextDynamic owner)
		{
			this.Text = LanguageHelper.get("new_text_dialog_title");
			ComboBox main = AddChoice(LanguageHelper.get("new_text_dialog_main_type"));
			ComboBox sub = AddChoice(LanguageHelper.get("new_text_dialog_sub_type"));
			foreach (string key in mainKeys)
			{
				main.Items.Add(LanguageHelper.get(key));
			}
			// Must be attached before SelectedIndex is set below, so that the sub list is filled
			// for the initial main type.
			main.SelectedIndexChanged += delegate
			{
				sub.Items.Clear();
				foreach (string key in subKeys[main.SelectedIndex])
				{
					sub.Items.Add(LanguageHelper.get(key));
				}
				if (sub.Items.Count > 0)
					sub.SelectedIndex = 0;
			};
			// An unknown or empty stored main type falls back to index 0, the first main type.
			main.SelectedIndex = System.Math.Max(0, System.Array.IndexOf(mainTypes, owner.mainType));
			int subIndex = System.Array.IndexOf(subTypes[main.SelectedIndex], owner.subType);
			// If the stored sub type is not found, the sub list keeps the first item that the
			// handler selected, or stays empty.
			if (subIndex >= 0)
				sub.SelectedIndex = subIndex;
			AddButtons(delegate
			{
				owner.mainType = mainTypes[main.SelectedIndex];
				// For the two main types without sub types, SelectedIndex is -1, so an empty sub
				// type is stored.
				owner.subType = sub.SelectedIndex >= 0 ? subTypes[main.SelectedIndex][sub.SelectedIndex] : "";
			});
		}
	}
}
