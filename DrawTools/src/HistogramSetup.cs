/*
 * Shows a histogram's current settings for editing and, on OK, copies the edited values into
 * public fields that the caller reads afterwards. Each bar in the owner's list gets a text row, a
 * colour button and a show check box. The three control lists fill in step, so index i in each
 * list belongs to the same bar. The owner's list is only read; OK builds a new one in the same
 * order.
 */
using Code;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 统计图参数：应到人数、通过比例，每个柱子的文字、颜色和是否显示。统计类型（strType）不变，
	/// 柱子个数随类型定。确定时给出一份新的柱子表，不改动统计图原来的表。
	/// </summary>
	public class HistogramSetup : NumberInputForm
	{
		public int totalPeople;

		public float passPercent;

		/// <summary>
		/// Null until OK is pressed.
		/// </summary>
		public List<HistogramParam> list;

		public string strType;

		public HistogramSetup(DrawHistogram owner)
		{
			this.Text = LanguageHelper.get("draw_histogram_right_menu_params_setting");
			strType = owner.controlType;
			// Both starting values are clamped into their row's range, e.g. a MaxNum of 0 opens as
			// 1 and a pass percent of 120 opens as 100.
			NumericUpDown people = AddRow(LanguageHelper.get("histogram_setup_people"), 1, 9999, System.Math.Max(1, System.Math.Min(9999, owner.MaxNum)));
			NumericUpDown pass = AddRow(LanguageHelper.get("histogram_setup_pass"), 0, 100, (decimal)System.Math.Max(0, System.Math.Min(100, owner.passPercent)));
			List<TextBox> texts = new List<TextBox>();
			List<Button> colors = new List<Button>();
			List<CheckBox> shows = new List<CheckBox>();
			foreach (HistogramParam param in owner.list)
			{
				TextBox text = AddRow(string.Format(LanguageHelper.get("histogram_setup_bar"), texts.Count + 1), new TextBox());
				// 柱子文字存的是中文键（如"赞成"），显示翻译后的文字，没改动时仍存原来的键
				text.Text = owner.getTextBySetup(param.text);
				// The Tag keeps the stored key so OK can tell an untouched label from an edited
				// one.
				text.Tag = param.text;
				Button color = new Button();
				color.BackColor = param.color;
				color.Location = new Point(280, text.Top - 1);
				color.Size = new Size(50, 23);
				color.Text = LanguageHelper.get("histogram_setup_color");
				color.Click += delegate
				{
					using (ColorDialog dlg = new ColorDialog())
					{
						dlg.Color = color.BackColor;
						if (dlg.ShowDialog() == DialogResult.OK)
							color.BackColor = dlg.Color;
					}
				};
				CheckBox show = new CheckBox();
				show.AutoSize = true;
				show.Checked = param.isShow;
				show.Location = new Point(340, text.Top + 2);
				show.Text = LanguageHelper.get("histogram_setup_show");
				Controls.Add(color);
				Controls.Add(show);
				texts.Add(text);
				colors.Add(color);
				shows.Add(show);
			}
			AddButtons(delegate
			{
				totalPeople = (int)people.Value;
				passPercent = (float)pass.Value;
				list = new List<HistogramParam>();
				for (int i = 0; i < texts.Count; i++)
				{
					string key = (string)texts[i].Tag;
					// Unchanged text stores the key again: if key K displays as T and the box
					// still reads T, K is saved; any other text is saved as typed.
					string text = texts[i].Text == owner.getTextBySetup(key) ? key : texts[i].Text;
					list.Add(new HistogramParam(colors[i].BackColor, text, shows[i].Checked));
				}
			});
			ClientSize = new Size(420, ClientSize.Height);
		}
	}
}
