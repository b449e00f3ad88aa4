/*
 * Dialog collecting rows, columns and horizontal and vertical spacing for a grid of units; it
 * copies the four values into public fields when its confirm callback runs.
 */
using Code;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 创建单位-矩阵排列：行数、列数，以及单位之间的水平、垂直间隔（100%缩放时的像素）
	/// </summary>
	public class CreateUnitMatrixDlg : NumberInputForm
	{
		public int Row;

		public int Column;

		public int HSpace;

		public int VSpace;

		public CreateUnitMatrixDlg()
		{
			this.Text = LanguageHelper.get("create_unit_matrix_title");
			NumericUpDown row = AddRow(LanguageHelper.get("create_unit_matrix_row"), 1, 100, 3);
			NumericUpDown column = AddRow(LanguageHelper.get("create_unit_matrix_column"), 1, 100, 5);
			// GraphicsList.CreateUnitMatrix takes vSpace before hSpace, so callers must pass
			// VSpace first even though HSpace is declared first.
			NumericUpDown hSpace = AddRow(LanguageHelper.get("create_unit_matrix_hspace"), 0, 1000, 20);
			NumericUpDown vSpace = AddRow(LanguageHelper.get("create_unit_matrix_vspace"), 0, 1000, 40);
			AddButtons(delegate
			{
				this.Row = (int)row.Value;
				this.Column = (int)column.Value;
				this.HSpace = (int)hSpace.Value;
				this.VSpace = (int)vSpace.Value;
			});
		}
	}
}
