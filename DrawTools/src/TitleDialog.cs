/*
 * Builds a title editor whose OK callback reads all controls, measures the text with the chosen
 * font and stores one DrawStringParam that places it in the box by the alignment. Box size is
 * edited at 100% scale: an existing title's size is divided by ScaleVal when loaded and multiplied
 * back when saved. Without a title the results stay in public fields for the caller; with one they
 * are also written onto it.
 */
using Code;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 单元标题：文字、字体、标题框大小（100%缩放时的像素）、框号、文字对齐方式和标题屏地址。
	/// 确定后按对齐方式算出文字在框内的位置。带标题对象打开时，确定后直接改写该标题。
	/// </summary>
	internal class TitleDialog : NumberInputForm
	{
		public string TheText;

		public int FontSyle;

		public SizeF BoxSize;

		public SizeF drawStringSize;

		public int BoxNum;

		/// <summary>
		/// 0 左对齐，1 居中，2 右对齐
		/// </summary>
		public int composition;

		public string ip;

		public List<DrawStringParam> drawStringList;

		public TitleDialog() : this(null)
		{
		}

		public TitleDialog(DrawTitle title)
		{
			this.Text = LanguageHelper.get("title_dialog_title");
			TextBox text = AddRow(LanguageHelper.get("title_dialog_text"), new TextBox());
			ComboBox fontName = AddRow(LanguageHelper.get("title_dialog_font"), new ComboBox());
			foreach (FontFamily family in new InstalledFontCollection().Families)
			{
				fontName.Items.Add(family.Name);
			}
			// Default font when nothing is loaded from an existing title.
			fontName.Text = "Arial";
			NumericUpDown fontSize = AddRow(LanguageHelper.get("title_dialog_font_size"), 1, 200, 24);
			CheckBox bold = AddRow(LanguageHelper.get("title_dialog_bold"), new CheckBox());
			NumericUpDown boxWidth = AddRow(LanguageHelper.get("title_dialog_box_width"), 10, 4000, 300);
			NumericUpDown boxHeight = AddRow(LanguageHelper.get("title_dialog_box_height"), 10, 4000, 60);
			NumericUpDown boxNum = AddRow(LanguageHelper.get("title_dialog_box_num"), 0, 4095, 1);
			ComboBox align = AddChoice(LanguageHelper.get("title_dialog_composition"),
				LanguageHelper.get("title_dialog_left"),
				LanguageHelper.get("title_dialog_center"),
				LanguageHelper.get("title_dialog_right"));
			align.SelectedIndex = 1;
			TextBox address = AddRow(LanguageHelper.get("title_dialog_ip"), new TextBox());

			if (title != null)
			{
				text.Text = title.text;
				boxNum.Value = title.boxNum;
				align.SelectedIndex = title.composition;
				address.Text = title.ip;
				// E.g. Width 450 at ScaleVal 1.5 shows 300.
				boxWidth.Value = (decimal)System.Math.Round(title.Width / title.ScaleVal);
				boxHeight.Value = (decimal)System.Math.Round(title.Height / title.ScaleVal);
				// Font settings come from the first stored string only.
				if (title.drawStringList.Count > 0)
				{
					Font font = title.drawStringList[0].font;
					fontName.Text = font.Name;
					fontSize.Value = (decimal)font.Size;
					bold.Checked = font.Bold;
				}
			}

			AddButtons(delegate
			{
				// 新标题的空文字由 ToolTitle 拒绝；改已有标题时在这里拒绝
				if (title != null && text.Text.Trim().Length <= 0)
				{
					MessageBox.Show(LanguageHelper.get("tool_title_text_not_empty"));
					return false;
				}
				this.TheText = text.Text;
				this.BoxNum = (int)boxNum.Value;
				this.composition = align.SelectedIndex;
				this.ip = address.Text;
				this.BoxSize = new SizeF((float)boxWidth.Value, (float)boxHeight.Value);
				Font font = new Font(fontName.Text, (float)fontSize.Value, bold.Checked ? FontStyle.Bold : FontStyle.Regular);
				// FontSyle keeps the numeric FontStyle, e.g. Bold as 1.
				this.FontSyle = (int)font.Style;
				using (Graphics g = CreateGraphics())
				{
					// The text is measured on this form's Graphics, and the size feeds both the
					// alignment and the vertical centring.
					this.drawStringSize = g.MeasureString(this.TheText, font);
				}
				// TextLeft reads composition, BoxSize and drawStringSize, so it must run after
				// they are set above; the top is centred, e.g. a box 60 high with text 20 high
				// gives 20.
				this.drawStringList = new List<DrawStringParam> { new DrawStringParam(this.TheText, font, TextLeft(), (int)((BoxSize.Height - drawStringSize.Height) / 2)) };
				if (title != null)
				{
					title.text = this.TheText;
					title.boxNum = this.BoxNum;
					title.composition = this.composition;
					title.ip = this.ip;
					title.drawStringSize = this.drawStringSize;
					title.drawStringList = this.drawStringList;
					title.Width = BoxSize.Width * title.ScaleVal;
					title.Height = BoxSize.Height * title.ScaleVal;
				}
				return true;
			});
		}

		/// <summary>
		/// 文字在框内的左边距：左对齐、居中、右对齐
		/// </summary>
		private int TextLeft()
		{
			// E.g. box 300 wide and text 100 wide: centred gives 100, right gives 195 keeping a
			// 5-pixel margin, left a fixed 2.
			switch (composition)
			{
				case 1: return (int)((BoxSize.Width - drawStringSize.Width) / 2);
				case 2: return (int)(BoxSize.Width - drawStringSize.Width - 5);
				default: return 2;
			}
		}
	}
}
