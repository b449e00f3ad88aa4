/*
 * Shows one seat's attendee details as a form: person-table fields appear in read-only boxes,
 * while nation, birth place, birth day and graduate college are editable and are copied back onto
 * the owning DrawRectangle when confirmed. The read-only values are never written back.
 */
using Code;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 与会人员信息：编号、姓名、职务、性别、座位和简介来自人员表（只读），民族、籍贯、出生日期、
	/// 毕业院校随座位保存（TB_UNIT_DIG），确定后写回座位
	/// </summary>
	public class SenatorInfo : NumberInputForm
	{
		public SenatorInfo(DrawRectangle owner)
		{
			this.Text = LanguageHelper.get("draw_rect_right_menu_info");
			// MicID is only shown as text here; the form does not change it.
			ReadOnlyRow(LanguageHelper.get("senator_info_id"), owner.MicID.ToString());
			ReadOnlyRow(LanguageHelper.get("Global_Name"), owner.personName);
			ReadOnlyRow(LanguageHelper.get("senator_info_position"), owner.position);
			ReadOnlyRow(LanguageHelper.get("senator_info_sex"), owner.sex);
			ReadOnlyRow(LanguageHelper.get("senator_info_seat"), owner.SeatID);
			TextBox nation = AddRow(LanguageHelper.get("Global_Nationality"), new TextBox());
			nation.Text = owner.nation;
			TextBox birthPlace = AddRow(LanguageHelper.get("senator_info_birth_place"), new TextBox());
			birthPlace.Text = owner.birthPlace;
			TextBox birthDay = AddRow(LanguageHelper.get("Global_DateBirth"), new TextBox());
			birthDay.Text = owner.birthDay;
			TextBox graduateCollege = AddRow(LanguageHelper.get("Global_GraduatedSchool"), new TextBox());
			graduateCollege.Text = owner.graduateCollege;
			ReadOnlyRow(LanguageHelper.get("Global_BriefIntroduction"), owner.about);
			AddButtons(delegate
			{
				owner.nation = nation.Text;
				owner.birthPlace = birthPlace.Text;
				owner.birthDay = birthDay.Text;
				owner.graduateCollege = graduateCollege.Text;
			});
		}

		/// <summary>
		/// Adds a text box row that shows the text but cannot be edited; used for each person-table
		/// field.
		/// </summary>
		private void ReadOnlyRow(string label, string text)
		{
			TextBox box = AddRow(label, new TextBox());
			box.ReadOnly = true;
			box.Text = text;
		}
	}
}
