/*
 * Dialog that takes a circle's center and radius in unscaled background-image pixels, plus a unit
 * count, and on confirmation converts them to screen coordinates using the image's on-screen box
 * and the zoom factor.
 */
using Code;
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 创建单位-弧形排列：输入圆心（背景图上、100%缩放时的像素，默认图中央）、半径和单位个数，
	/// 确定后 EclipsePoint、R 换算成当前屏幕坐标。
	/// </summary>
	public class CreateUnitEclipse : NumberInputForm
	{
		/// <summary>
		/// 圆心（屏幕坐标）
		/// </summary>
		public Point EclipsePoint;

		/// <summary>
		/// 半径（屏幕像素）
		/// </summary>
		public float R;

		/// <summary>
		/// 单位个数
		/// </summary>
		public int UnitCount;

		/// <param name="boundingBox">背景图当前在屏幕上的位置和大小</param>
		/// <param name="zoom">当前缩放百分比</param>
		public CreateUnitEclipse(Rectangle boundingBox, double zoom)
		{
			// Zoom is a percentage, so 200 gives z = 2; a 1600-pixel-wide box then defaults the
			// center X to 1600 / 2 / 2 = 400 image pixels.
			double z = zoom / 100;
			this.Text = LanguageHelper.get("create_unit_eclipse_title");
			NumericUpDown centerX = AddRow(LanguageHelper.get("create_unit_eclipse_center_x"), 0, 100000, (int)(boundingBox.Width / z / 2));
			NumericUpDown centerY = AddRow(LanguageHelper.get("create_unit_eclipse_center_y"), 0, 100000, (int)(boundingBox.Height / z / 2));
			NumericUpDown radius = AddRow(LanguageHelper.get("create_unit_eclipse_radius"), 1, 100000, 200);
			NumericUpDown count = AddRow(LanguageHelper.get("create_unit_eclipse_count"), 1, 1000, 12);
			AddButtons(delegate
			{
				// Continuing the example, a center X of 400 becomes box.X + 800 on screen and the
				// default radius 200 becomes R = 400; the fields stay zero until this callback
				// runs.
				this.EclipsePoint = new Point(boundingBox.X + (int)((double)centerX.Value * z), boundingBox.Y + (int)((double)centerY.Value * z));
				this.R = (float)((double)radius.Value * z);
				this.UnitCount = (int)count.Value;
			});
		}
	}
}
