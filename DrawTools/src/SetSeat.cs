/*
 * Asks for a seat's row or seat number, as mode selects.
 */
using Code;
using System;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 座位的排号或座号（mode 为 "Row" 或 "Number"），从 1 到 999
	/// </summary>
	public class SetSeat : NumberInputForm
	{
		public int Row;

		public int Number;

		public SetSeat(string mode, int value)
		{
			bool isRow = mode == "Row";
			this.Text = LanguageHelper.get(isRow ? "draw_rect_right_menu_set_row" : "draw_rect_right_menu_set_number");
			// The start value is clamped into range first, e.g. 0 becomes 1 and 1200 becomes 999.
			NumericUpDown number = AddRow(LanguageHelper.get(isRow ? "set_seat_row" : "set_seat_number"), 1, 999, Math.Max(1, Math.Min(999, value)));
			AddButtons(delegate
			{
				// Both fields get the same value; the caller reads the one that matches mode.
				Row = Number = (int)number.Value;
			});
		}
	}
}
