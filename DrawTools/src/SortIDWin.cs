/*
 * Renumbers seat MicIDs row by row: seats are sorted by Y, split into rows, and each row is
 * numbered left to right from the start value, continuing across rows.
 */
using Code;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 单位编号排序：选中的单位（没有选中时为页面上全部单位）按从上到下、从左到右的顺序，
	/// 从起始编号开始依次编号
	/// </summary>
	public class SortIDWin : NumberInputForm
	{
		private DrawAreaDoc doc;

		public SortIDWin(DrawAreaDoc doc)
		{
			this.doc = doc;
			this.Text = LanguageHelper.get("sort_id_win_title");
			NumericUpDown start = AddRow(LanguageHelper.get("sort_id_win_start"), 1, 4095, 1);
			AddButtons(delegate
			{
				Renumber((int)start.Value);
			});
		}

		private void Renumber(int startId)
		{
			// Only DrawRectangle items count; a selection with none of them falls back to every
			// rectangle on the page.
			List<DrawRectangle> seats = doc.GraphicsList.Selection.OfType<DrawRectangle>().ToList();
			if (seats.Count == 0)
			{
				for (int i = 0; i < doc.GraphicsList.Count; i++)
				{
					if (doc.GraphicsList[i] is DrawRectangle)
						seats.Add((DrawRectangle)doc.GraphicsList[i]);
				}
			}
			// 按高低分排：比本排第一个单位低半个单位高度以上的，属于下一排
			List<DrawRectangle> row = new List<DrawRectangle>();
			int id = startId;
			foreach (DrawRectangle seat in seats.OrderBy(o => o.Y))
			{
				// E.g. first seat in the row at Y 100 with height 40: a seat at Y 115 joins the
				// row, one at Y 130 starts the next.
				if (row.Count > 0 && seat.Y - row[0].Y > row[0].Height / 2)
				{
					id = NumberRow(row, id);
					row.Clear();
				}
				row.Add(seat);
			}
			// Numbers the last row, which the loop never flushes.
			NumberRow(row, id);
			doc.drawArea.Refresh();
		}

		/// <summary>
		/// Gives the row consecutive IDs by X and returns the next free one, e.g. three seats
		/// starting from 5 get 5, 6, 7 and 8 is returned.
		/// </summary>
		private static int NumberRow(List<DrawRectangle> row, int id)
		{
			foreach (DrawRectangle seat in row.OrderBy(o => o.X))
			{
				seat.MicID = id++;
			}
			return id;
		}
	}
}
