/*
 * Builds a read-only dialog that lists every DrawRectangle seat on the current page, sorted by
 * MicID, with the person's name and a status text. State picks that text from the drawing area's
 * current vote mode: the sign-in mode gives a signed or unsigned text, and three other modes index
 * one of the key-text tables, which the seat then formats.
 */
using Code;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 统计图双击打开：页面上每个单位的编号、姓名和当前状态（签到方式下是否签到，
	/// 投票、选举、评级方式下所按的键，文字与座位上显示的相同）
	/// </summary>
	public class VoteInfo : Form
	{
		/// <summary>
		/// 按键 1..5 在各方式下的文字（DrawRectangle.getShowText 的键），下标 0 为未按键
		/// </summary>
		private static readonly string[] voteTexts = { "未投票", "赞成", "弃权", "反对", "", "" };
		/// <summary>
		/// Indexed like voteTexts: index 0 for no key, 1..5 for the pressed key.
		/// </summary>
		private static readonly string[] electionTexts = { "未选举", "第一人选", "第二人选", "第三人选", "第四人选", "第五人选" };
		private static readonly string[] ratingTexts = { "未评级", "第一级", "第二级", "第三级", "第四级", "第五级" };

		public VoteInfo(DrawArea drawArea)
		{
			this.Text = LanguageHelper.get("vote_info_title");
			ListView list = new ListView();
			list.View = View.Details;
			list.FullRowSelect = true;
			list.Location = new Point(10, 10);
			list.Size = new Size(360, 300);
			list.Columns.Add(LanguageHelper.get("vote_info_id"), 70);
			list.Columns.Add(LanguageHelper.get("sign_detail_frm_name"), 140);
			list.Columns.Add(LanguageHelper.get("sign_detail_frm_status"), 120);
			GraphicsList objects = drawArea.drawAreaDoc.GraphicsList;
			// The graphics list is only indexable, so it is projected through Enumerable.Range
			// before filtering to seats. Objects of other types are skipped.
			foreach (DrawRectangle seat in Enumerable.Range(0, objects.Count).Select(i => objects[i]).OfType<DrawRectangle>().OrderBy(o => o.MicID))
			{
				list.Items.Add(new ListViewItem(new[] { seat.MicID.ToString(), seat.personName, State(drawArea.CurVoteMode, seat) }));
			}
			Button close = new Button();
			close.DialogResult = DialogResult.Cancel;
			close.Location = new Point(290, 320);
			close.Size = new Size(80, 25);
			close.Text = LanguageHelper.get("vote_info_close");
			Controls.Add(list);
			Controls.Add(close);
			// Escape closes the dialog through the Cancel button.
			CancelButton = close;
			ClientSize = new Size(380, 355);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
		}

		private static string State(string mode, DrawRectangle seat)
		{
			string[] texts;
			// Any mode not matched below yields an empty status.
			switch (mode)
			{
				case "签到":
					return LanguageSwitching.ObtainTranslation(seat.IsSign ? "已签到" : "未签到");
				case "投票":
					texts = voteTexts;
					break;
				case "选举":
					texts = electionTexts;
					break;
				case "评级":
					texts = ratingTexts;
					break;
				default:
					return "";
			}
			int key;
			// ticket is parsed as the key number. Anything non-numeric or outside 1..5, such as
			// "7" or an empty string, falls back to index 0, the not-pressed text.
			if (!int.TryParse(seat.ticket, out key) || key < 1 || key > 5)
				key = 0;
			return seat.getShowText(texts[key]);
		}
	}
}
