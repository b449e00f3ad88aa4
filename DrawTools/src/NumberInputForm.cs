/*
 * Base dialog that stacks label-and-input rows top to bottom, 30 pixels apart, then adds OK and
 * Cancel buttons below the last row and sizes the window to fit. Subclasses call the AddRow and
 * AddChoice helpers in display order and call AddButtons last. The button positions and the client
 * height come from the row count at that moment, so rows added afterwards would fall outside the
 * window.
 */
using Code;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 创建单位对话框的共同部分：若干行"标签 + 数字框"，最下面是确定、取消按钮
	/// </summary>
	public class NumberInputForm : Form
	{
		/// <summary>
		/// Count of rows added so far. It sets each row's vertical offset and tab order.
		/// </summary>
		private int rows;

		/// <summary>
		/// 加一行"标签 + 数字框"
		/// </summary>
		protected NumericUpDown AddRow(string text, decimal minimum, decimal maximum, decimal value)
		{
			NumericUpDown number = new NumericUpDown();
			number.Minimum = minimum;
			number.Maximum = maximum;
			// Value is set after the limits so that it is accepted. A value outside the limits
			// makes NumericUpDown throw.
			number.Value = value;
			return AddRow(text, number);
		}

		/// <summary>
		/// 加一行"标签 + 勾选框"
		/// </summary>
		protected CheckBox AddRow(string text, bool check)
		{
			CheckBox box = AddRow(text, new CheckBox());
			box.Checked = check;
			return box;
		}

		/// <summary>
		/// 加一行"标签 + 输入控件"
		/// </summary>
		protected T AddRow<T>(string text, T input) where T : Control
		{
			Label label = new Label();
			label.AutoSize = true;
			// The label sits 2 pixels lower than its input to line up the text. For example, the
			// third row (rows = 2) puts its label at y = 82 and its input at y = 80.
			label.Location = new Point(20, 22 + rows * 30);
			label.Text = text;
			input.Location = new Point(150, 20 + rows * 30);
			input.Size = new Size(120, 21);
			input.TabIndex = rows;
			base.Controls.Add(label);
			base.Controls.Add(input);
			rows++;
			return input;
		}

		/// <summary>
		/// 加一行"标签 + 下拉选择"，默认选中第一项
		/// </summary>
		protected ComboBox AddChoice(string text, params string[] items)
		{
			ComboBox choice = AddRow(text, new ComboBox());
			choice.DropDownStyle = ComboBoxStyle.DropDownList;
			choice.Items.AddRange(items);
			// With no items nothing is selected, and SelectedIndex stays -1.
			if (items.Length > 0)
				choice.SelectedIndex = 0;
			return choice;
		}

		/// <summary>
		/// 加确定、取消按钮并定下窗口大小；确定时先调用 onOK 读取输入
		/// </summary>
		protected void AddButtons(Action onOK)
		{
			AddButtons(delegate
			{
				onOK();
				return true;
			});
		}

		/// <summary>
		/// 同上；onOK 返回 false 时（输入不合要求）窗口不关闭
		/// </summary>
		protected void AddButtons(Func<bool> onOK)
		{
			Button btnOK = new Button();
			btnOK.Location = new Point(70, 30 + rows * 30);
			btnOK.Size = new Size(80, 25);
			btnOK.TabIndex = rows;
			btnOK.Text = LanguageHelper.get("Global_Ok");
			btnOK.Click += delegate
			{
				// Returning before DialogResult is set keeps the dialog open with whatever the
				// user typed.
				if (!onOK())
					return;
				base.DialogResult = DialogResult.OK;
				base.Close();
			};
			Button btnCancel = new Button();
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(170, 30 + rows * 30);
			btnCancel.Size = new Size(80, 25);
			btnCancel.TabIndex = rows + 1;
			btnCancel.Text = LanguageHelper.get("Global_Cancel");
			// 非模态打开时（SortIDWin、ModifyID）按钮的 DialogResult 不会关窗
			btnCancel.Click += delegate
			{
				base.Close();
			};
			base.Controls.Add(btnOK);
			base.Controls.Add(btnCancel);
			base.AcceptButton = btnOK;
			base.CancelButton = btnCancel;
			// Example: two rows put both buttons at y = 90 and give a client height of 135.
			base.ClientSize = new Size(300, 75 + rows * 30);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.StartPosition = FormStartPosition.CenterParent;
		}
	}
}
