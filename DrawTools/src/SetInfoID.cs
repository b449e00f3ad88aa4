/*
 * Lists every person from TB_PERSON_INFO in ID order and, on confirm, stores the chosen person's
 * ID in the dynamic text's infoid; the current infoid is preselected when it matches a row.
 */
using Code;
using System.Data;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 选择简介类动态文本显示谁的简介：从人员表中选一人，确定后其编号写入动态文本的 infoid
	/// </summary>
	internal class SetInfoID : NumberInputForm
	{
		public SetInfoID(DrawTextDynamic owner)
		{
			this.Text = LanguageHelper.get("draw_text_dynamic_introduction");
			ComboBox person = AddRow(LanguageHelper.get("set_info_id_person"), new ComboBox());
			// DropDownList blocks typed text, so each item index matches the row at the same index
			// in persons.
			person.DropDownStyle = ComboBoxStyle.DropDownList;
			DataTable persons = owner.ParentControl.Owner.Model_mynode.Sqlite.GetDataTable("select ID,name from TB_PERSON_INFO order by ID");
			foreach (DataRow row in persons.Rows)
			{
				person.Items.Add(row["ID"] + " " + row["name"]);
				if (row["ID"].ToString() == owner.infoid.ToString())
					person.SelectedIndex = person.Items.Count - 1;
			}
			AddButtons(delegate
			{
				if (person.SelectedIndex < 0)
				{
					MessageBox.Show(LanguageHelper.get("set_info_id_choose"));
					return false;
				}
				owner.infoid = System.Convert.ToInt32(persons.Rows[person.SelectedIndex]["ID"]);
				return true;
			});
		}
	}
}
