/*
 * Edits one seat's unit number in a 1–4095 box, clamping the current value into range first. OK
 * writes the number back to the seat and repaints the seat's parent control.
 */
using Code;
using System;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 修改一个单位的编号（1 到 4095，主机协议里单位号为三位十六进制）
	/// </summary>
	public class ModifyID : NumberInputForm
	{
		public ModifyID(DrawRectangle owner)
		{
			this.Text = LanguageHelper.get("draw_rect_right_menu_id_edit");
			NumericUpDown id = AddRow(LanguageHelper.get("modify_id_id"), 1, 4095, Math.Max(1, Math.Min(4095, owner.MicID)));
			AddButtons(delegate
			{
				owner.MicID = (int)id.Value;
				owner.ParentControl.Refresh();
			});
		}
	}
}
