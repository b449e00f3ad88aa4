/*
 * Dialog that edits one DrawButton in one of two modes: a preset command chosen on the default
 * tab, or a raw hex protocol with a name and long-press interval on the custom tab. The
 * constructor localizes captions, Load copies the button's stored values and the current meeting's
 * pages into the controls, and the command combo's change handler shows only the inputs that the
 * chosen command needs. Each OK handler validates, writes the values back to the button, sets
 * Bdefine/Bdefault to mark the active mode, raises the owner model's event with an empty string,
 * refreshes the parent control and closes. The form must be built through ButtonSet(DrawButton),
 * because Load and both handlers dereference drawBtn.
 */
using Code;
using Code.DataInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
	public class ButtonSet : Form
	{
		/// <summary>
		/// Shared singleton whose CurMeet supplies the page nodes; every loop here casts each node
		/// to BDigForm, so a node of any other type throws InvalidCastException.
		/// </summary>
		private RootNodeSingle m_RootNodeSingle = RootNodeSingle.GetInstance();

		/// <summary>
		/// Backing list for comboBox_Page, filled in Load from the meeting's pages with PageId as
		/// value and TitleName as display text.
		/// </summary>
		private List<ShowPageInfo> ListPageInfo = new List<ShowPageInfo>();

		/// <summary>
		/// Button being edited; only the one-argument constructor sets it, so with the
		/// parameterless constructor it stays null.
		/// </summary>
		private DrawButton drawBtn;

		/// <summary>
		/// Label_Start and textBox_Start are not built in InitializeComponent but in InitStartText
		/// during Load, so they are null before Load runs.
		/// </summary>
		private Label Label_Start;

		private TextBox textBox_Start;

		private IContainer components = null;

		private TabControl tabControl1;

		private TabPage tabPage_Default;

		private TabPage tabPage_Define;

		private Button BtnOK_Define;

		private ComboBox comboBox_Command;

		private Label label1;

		private ComboBox comboBox_Page;

		private Label label_Page;

		private TextBox textBox_Num;

		private Label label_SetNum;

		private Label label6;

		private Label label5;

		private Label label4;

		private Label label7;

		private TextBox textBox_Time;

		private TextBox textBox_Name;

		private TextBox textBox_hex;

		private Button BtnOK_Default;

		private TextBox textBox_End;

		private Label label_End;

		private Label label2;

		private ComboBox comboBox_staticText;

		private Label lblCountdown;

		private DateTimePicker countdownPicker;

		public ButtonSet()
		{
			this.InitializeComponent();
			LanguageHelper.SetLang(LanguageHelper.LANG, this, base.GetType(), false);
			this.tabControl1.TabPages[0].Text = LanguageHelper.get("button_set_tab_default");
			this.tabControl1.TabPages[1].Text = LanguageHelper.get("button_set_tab_custom");
			// Only the display text of each item is replaced; getCode and getIdx work by position,
			// so the item order 0..4 must stay the same as their switch cases.
			this.comboBox_Command.Items[0] = LanguageHelper.get("button_set_cb_vote");
			this.comboBox_Command.Items[1] = LanguageHelper.get("button_set_cb_xuanju");
			this.comboBox_Command.Items[2] = LanguageHelper.get("button_set_cb_pj");
			this.comboBox_Command.Items[3] = LanguageHelper.get("button_set_cb_sign");
			this.comboBox_Command.Items[4] = LanguageHelper.get("button_set_cb_shadow");
		}

		public ButtonSet(DrawButton db) : this()
		{
			this.drawBtn = db;
		}

		private void ButtonSet_Load(object sender, EventArgs e)
		{
			// Must run before the command selection below, because setting SelectedIndex raises
			// comboBox_Command_SelectedIndexChanged, which touches Label_Start and textBox_Start.
			this.InitStartText();
			this.textBox_Name.Text = this.drawBtn.TextName;
			this.textBox_Time.Text = this.drawBtn.interval.ToString();
			// Bdefine is checked first; if neither flag is set, the default tab stays selected and
			// no command is chosen.
			if (this.drawBtn.Bdefine)
			{
				this.tabControl1.SelectedTab = this.tabPage_Define;
				this.textBox_hex.Text = this.drawBtn.code2;
			}
			else if (this.drawBtn.Bdefault)
			{
				this.tabControl1.SelectedTab = this.tabPage_Default;
				// getIdx returns -1 for an unknown code, which leaves nothing selected; any change
				// of index fires the handler that fills the visible fields from drawBtn.
				this.comboBox_Command.SelectedIndex = this.getIdx(this.drawBtn.code1);
			}
			foreach (IBaseNode node in ((BaseNode)this.m_RootNodeSingle.CurMeet).ListNodes)
			{
				BDigForm current = (BDigForm)node;
				this.ListPageInfo.Add(new ShowPageInfo
				{
					TitleName = current.TitleName,
					PageId = current.PageId
				});
			}
			this.comboBox_Page.DataSource = this.ListPageInfo;
			this.comboBox_Page.DisplayMember = "TitleName";
			this.comboBox_Page.ValueMember = "PageId";
			// Setting Text on this DropDownList combo selects the item whose display text matches
			// the stored page's title.
			if (this.GetTitleName(this.drawBtn.ProjectID) != null)
			{
				this.comboBox_Page.Text = this.GetTitleName(this.drawBtn.ProjectID);
			}
		}

		private void BtnOK_Default_Click(object sender, EventArgs e)
		{
			// With a DropDownList combo, Text is empty only when no command is selected.
			if (this.comboBox_Command.Text.Trim().Length <= 0)
			{
				MessageBox.Show(LanguageHelper.get("button_set_command_not_empty"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				// Indexes 0 to 2 need a setting name chosen from comboBox_staticText.
				if (this.comboBox_Command.SelectedIndex == 0 || this.comboBox_Command.SelectedIndex == 1 || this.comboBox_Command.SelectedIndex == 2)
				{
					if (this.comboBox_staticText.Text.Trim().Length <= 0)
					{
						MessageBox.Show(LanguageHelper.get("button_set_command_static_text_empty"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				}
				else if (this.comboBox_Command.SelectedIndex == 3)
				{
					bool flag = false;
					if (this.textBox_Num.Text.Trim().Length <= 0)
					{
						MessageBox.Show(LanguageHelper.get("button_set_person_num_not_empty"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					if (!ObjectType.IsInt(this.textBox_Num.Text))
					{
						MessageBox.Show(LanguageHelper.get("button_set_input_correct_number"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					// Accepts 1 to 4095; with MaxLength 4 and digit-only typing, "12" passes while
					// "0" and "4096" fall through to the out-of-range message.
					if (ObjectType.IsInt(this.textBox_Num.Text) && (int.Parse(this.textBox_Num.Text.Trim()) < 4096 && int.Parse(this.textBox_Num.Text.Trim()) > 0))
					{
						this.drawBtn.SignNum = this.textBox_Num.Text;
						flag = true;
					}
					if (!flag)
					{
						MessageBox.Show(LanguageHelper.get("button_set_sign_num_out_of"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				}
				else if (this.comboBox_Command.SelectedIndex == 4)
				{
					if (this.comboBox_Page.Text.Trim().Length <= 0)
					{
						MessageBox.Show(LanguageHelper.get("button_set_shadow_page_not_empty"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					if (this.textBox_Start.Text.Trim().Length <= 0)
					{
						MessageBox.Show(LanguageHelper.get("button_set_start_page_not_empty"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					if (this.textBox_End.Text.Trim().Length <= 0)
					{
						MessageBox.Show(LanguageHelper.get("button_set_end_page_not_empty"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					this.drawBtn.ProjectPage = this.comboBox_Page.Text;
					// SelectedValue is the page's PageId because ValueMember was set to "PageId"
					// in Load.
					this.drawBtn.ProjectID = int.Parse(this.comboBox_Page.SelectedValue.ToString());
					this.drawBtn.startProject = this.textBox_Start.Text;
					this.drawBtn.endProject = this.textBox_End.Text;
					this.drawBtn.drawProjectName = this.textBox_Start.Text;
				}
				// The steps from here run for every command once its own checks pass; getCode
				// cannot throw here because an empty selection returned earlier.
				this.drawBtn.code1 = this.getCode();
				this.drawBtn.Bdefine = false;
				this.drawBtn.Bdefault = true;
				// Only hour, minute and second of the picker are kept; its date part is ignored,
				// and the value is stored even when the picker is hidden.
				this.drawBtn.countdownTS = new TimeSpan(this.countdownPicker.Value.Hour, this.countdownPicker.Value.Minute, this.countdownPicker.Value.Second);
				this.drawBtn.discussionName = (this.comboBox_staticText.Text ?? "");
				// Notifies the owner model before repainting the parent so it reflects the new
				// settings.
				this.drawBtn.ParentControl.Owner.Model_mynode.m_MyEvent.OnGetEvent("");
				this.drawBtn.ParentControl.Refresh();
				base.Close();
			}
		}

		/// <summary>
		/// Maps the selected command index to its stored code string; getIdx is the exact inverse,
		/// so the two switches must change together.
		/// </summary>
		private string getCode()
		{
			int selectedIndex = this.comboBox_Command.SelectedIndex;
			switch (selectedIndex)
			{
				case 0:
					return "投票";
				case 1:
					return "选举";
				case 2:
					return "评级";
				case 3:
					return "签到";
				case 4:
					return "投影";
				default:
					throw new Exception("code exception");
			}
		}

		/// <summary>
		/// Any code not in the five cases gives -1, which clears the combo selection.
		/// </summary>
		private int getIdx(string code)
		{
			switch (code)
			{
				case "投票":
					return 0;
				case "选举":
					return 1;
				case "评级":
					return 2;
				case "签到":
					return 3;
				case "投影":
					return 4;
				default:
					return -1;
			}
		}

		private void BtnOK_Define_Click(object sender, EventArgs e)
		{
			if (this.textBox_hex.Text.Trim().Length <= 0)
			{
				MessageBox.Show(LanguageHelper.get("button_set_hex_not_empty"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// Hex pairs must form whole bytes, so an odd length such as "A1F" (3 characters) is
			// rejected.
			if (this.textBox_hex.Text.Trim().Length % 2 != 0)
			{
				MessageBox.Show(LanguageHelper.get("button_set_hex_not_odd_num"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (this.textBox_Name.Text.Trim().Length <= 0)
			{
				MessageBox.Show(LanguageHelper.get("button_set_name_not_empty"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (this.textBox_Time.Text.Trim().Length <= 0)
			{
				MessageBox.Show(LanguageHelper.get("button_set_long_click_not_empty"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// The typed value is digits only with MaxLength 4, so after the zero check the
			// interval lies in 1..9999; "0000" parses to 0 and is refused.
			if (ObjectType.IsInt(this.textBox_Time.Text))
			{
				if (Convert.ToInt32(this.textBox_Time.Text) == 0)
				{
					MessageBox.Show(LanguageHelper.get("button_set_long_click_not_zero"));
					return;
				}
			}
			else
			{
				MessageBox.Show(LanguageHelper.get("button_set_long_click_type_error"));
				return;
			}
			this.drawBtn.code2 = this.textBox_hex.Text.Trim();
			this.drawBtn.TextName = this.textBox_Name.Text.Trim();
			this.drawBtn.interval = int.Parse(this.textBox_Time.Text.Trim());
			this.drawBtn.Bdefine = true;
			this.drawBtn.Bdefault = false;
			this.drawBtn.ParentControl.Owner.Model_mynode.m_MyEvent.OnGetEvent("");
			this.drawBtn.ParentControl.Refresh();
			base.Close();
		}

		private void comboBox_Command_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Countdown controls show for indexes 0 to 2 and also for -1, which likewise falls
			// into the final else branch.
			this.lblCountdown.Visible = (this.comboBox_Command.SelectedIndex < 3);
			this.countdownPicker.Visible = (this.comboBox_Command.SelectedIndex < 3);
			if (this.comboBox_Command.SelectedIndex == 3)
			{
				this.label_SetNum.Visible = true;
				this.textBox_Num.Visible = true;
				this.label_Page.Visible = false;
				this.comboBox_Page.Visible = false;
				this.Label_Start.Visible = false;
				this.label_End.Visible = false;
				this.textBox_Start.Visible = false;
				this.textBox_End.Visible = false;
				// Pre-fills the count with the button's stored SignNum text.
				this.textBox_Num.Text = this.drawBtn.SignNum;
				this.label2.Visible = false;
				this.comboBox_staticText.Visible = false;
				return;
			}
			if (this.comboBox_Command.SelectedIndex == 4)
			{
				this.label2.Visible = false;
				this.comboBox_staticText.Visible = false;
				this.label_SetNum.Visible = false;
				this.textBox_Num.Visible = false;
				this.label_Page.Visible = true;
				this.comboBox_Page.Visible = true;
				this.Label_Start.Visible = true;
				this.label_End.Visible = true;
				this.textBox_Start.Visible = true;
				this.textBox_End.Visible = true;
				// Stored start/end texts are shown through getShowText, so known codes appear as
				// their localized captions.
				this.textBox_Start.Text = this.getShowText(this.drawBtn.startProject);
				this.textBox_End.Text = this.getShowText(this.drawBtn.endProject);
				// A ProjectID of -1 selects the first page; any other value keeps the selection
				// made in Load.
				if (this.drawBtn.ProjectID == -1)
				{
					this.comboBox_Page.SelectedIndex = 0;
					return;
				}
			}
			else
			{
				this.label_Page.Visible = false;
				this.comboBox_Page.Visible = false;
				this.Label_Start.Visible = false;
				this.label_End.Visible = false;
				this.textBox_Start.Visible = false;
				this.textBox_End.Visible = false;
				this.label2.Visible = true;
				this.comboBox_staticText.Visible = true;
				// The picker shows only HH:mm:ss, so the stored TimeSpan is carried on a fixed
				// date purely to hold its time of day.
				this.countdownPicker.Value = new DateTime(2000, 1, 1, this.drawBtn.countdownTS.Hours, this.drawBtn.countdownTS.Minutes, this.drawBtn.countdownTS.Seconds);
				object selectedItem = this.comboBox_Command.SelectedItem;
				List<string> list = new List<string>();
				string selectedItem2 = "";
				// Builds one entry per page as "<command caption>-<page title>", e.g. caption "X"
				// and title "P1" give "X-P1", and remembers the entry whose PageId equals
				// drawBtn.pageid for preselection.
				foreach (IBaseNode node in ((BaseNode)this.m_RootNodeSingle.CurMeet).ListNodes)
				{
					BDigForm current = (BDigForm)node;
					ShowPageInfo showPageInfo = new ShowPageInfo
					{
						TitleName = current.TitleName,
						PageId = current.PageId
					};
					list.Add(selectedItem + "-" + showPageInfo.TitleName);
					if (showPageInfo.PageId == this.drawBtn.pageid)
					{
						selectedItem2 = selectedItem + "-" + showPageInfo.TitleName;
					}
				}
				this.comboBox_staticText.DataSource = list;
				this.comboBox_staticText.SelectedItem = selectedItem2;
			}
		}

		/// <summary>
		/// Translates a stored event code string into its localized caption; any other value, null
		/// included, is returned unchanged.
		/// </summary>
		public string getShowText(string t)
		{
			string result;
			if (t == "开始投票")
			{
				result = LanguageHelper.get("set_project_window_lv_event_item_start_vote");
			}
			else if (t == "结束投票")
			{
				result = LanguageHelper.get("set_project_window_lv_event_item_end_vote");
			}
			else if (t == "退出投票")
			{
				result = LanguageHelper.get("set_project_window_lv_event_item_exit_vote");
			}
			else if (t == "开始选举")
			{
				result = LanguageHelper.get("set_project_window_lv_event_item_start_xuanju");
			}
			else if (t == "结束选举")
			{
				result = LanguageHelper.get("set_project_window_lv_event_item_end_xuanju");
			}
			else if (t == "退出选举")
			{
				result = LanguageHelper.get("set_project_window_lv_event_item_exit_xuanju");
			}
			else if (t == "开始评级")
			{
				result = LanguageHelper.get("set_project_window_lv_event_item_start_pinji");
			}
			else if (t == "结束评级")
			{
				result = LanguageHelper.get("set_project_window_lv_event_item_end_pinji");
			}
			else if (t == "退出评级")
			{
				result = LanguageHelper.get("set_project_window_lv_event_item_exit_pinji");
			}
			else if (t == "开始签到")
			{
				result = LanguageHelper.get("set_project_window_lv_event_item_start_sign");
			}
			else if (t == "结束签到")
			{
				result = LanguageHelper.get("set_project_window_lv_event_item_end_sign");
			}
			else if (t == "开始投影")
			{
				result = LanguageHelper.get("draw_button_start_project");
			}
			else if (t == "结束投影")
			{
				result = LanguageHelper.get("draw_button_end_project");
			}
			else if (t == "自定义控件")
			{
				result = LanguageHelper.get("draw_button_custom");
			}
			else
			{
				result = t;
			}
			return result;
		}

		/// <summary>
		/// Lets through 0-9, A-F, a-f and backspace; any other key is marked handled so it is not
		/// inserted.
		/// </summary>
		private void textBox_hex_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!e.Handled)
			{
				if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar < 'A' || e.KeyChar > 'F') && (e.KeyChar < 'a' || e.KeyChar > 'f') && e.KeyChar != '\b')
				{
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Digits and backspace only, so the interval box never takes a sign or separator when
		/// typed.
		/// </summary>
		private void textBox_Time_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!e.Handled)
			{
				if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '\b')
				{
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Same digit-only filter for the sign-in count.
		/// </summary>
		private void textBox_Num_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!e.Handled)
			{
				if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '\b')
				{
					e.Handled = true;
				}
			}
		}

		private void textBox_hex_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Creates the start label and box in code at the same positions as
		/// label2/comboBox_staticText and label_SetNum/textBox_Num; the command change handler
		/// keeps only one of these sets visible.
		/// </summary>
		private void InitStartText()
		{
			this.Label_Start = new Label();
			this.Label_Start.AutoSize = true;
			this.Label_Start.Location = new Point(10, 70);
			this.Label_Start.Name = "label_Start";
			this.Label_Start.Size = new Size(67, 15);
			this.Label_Start.TabIndex = 2;
			this.Label_Start.Text = LanguageHelper.get("button_set_start");
			this.Label_Start.Visible = false;
			this.tabPage_Default.Controls.Add(this.Label_Start);
			this.textBox_Start = new TextBox();
			this.textBox_Start.Location = new Point(134, 65);
			this.textBox_Start.MaxLength = 12;
			this.textBox_Start.Name = "textBox_Start";
			this.textBox_Start.Size = new Size(121, 21);
			this.textBox_Start.TabIndex = 3;
			this.textBox_Start.Visible = false;
			this.tabPage_Default.Controls.Add(this.textBox_Start);
		}

		/// <summary>
		/// Linear scan over the meeting's pages returning the first matching title, or null when no
		/// PageId matches.
		/// </summary>
		private string GetTitleName(int id)
		{
			foreach (IBaseNode node in ((BaseNode)this.m_RootNodeSingle.CurMeet).ListNodes)
			{
				BDigForm current = (BDigForm)node;
				if (current.PageId == id)
				{
					return current.TitleName;
				}
			}
			return null;
		}

		private void tabPage_Define_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Disposes the designer component container, then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout and event wiring; textBox_End/label_End sit at the same spots as
		/// countdownPicker/lblCountdown, and the command change handler keeps them from showing
		/// together.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new TabControl();
			this.tabPage_Default = new TabPage();
			this.comboBox_staticText = new ComboBox();
			this.label2 = new Label();
			this.textBox_End = new TextBox();
			this.label_End = new Label();
			this.BtnOK_Default = new Button();
			this.comboBox_Page = new ComboBox();
			this.label_Page = new Label();
			this.textBox_Num = new TextBox();
			this.label_SetNum = new Label();
			this.comboBox_Command = new ComboBox();
			this.label1 = new Label();
			this.tabPage_Define = new TabPage();
			this.BtnOK_Define = new Button();
			this.label7 = new Label();
			this.textBox_Time = new TextBox();
			this.textBox_Name = new TextBox();
			this.textBox_hex = new TextBox();
			this.label6 = new Label();
			this.label5 = new Label();
			this.label4 = new Label();
			this.lblCountdown = new Label();
			this.countdownPicker = new DateTimePicker();
			this.tabControl1.SuspendLayout();
			this.tabPage_Default.SuspendLayout();
			this.tabPage_Define.SuspendLayout();
			base.SuspendLayout();
			this.tabControl1.Controls.Add(this.tabPage_Default);
			this.tabControl1.Controls.Add(this.tabPage_Define);
			this.tabControl1.Location = new Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(295, 236);
			this.tabControl1.TabIndex = 0;
			this.tabPage_Default.Controls.Add(this.countdownPicker);
			this.tabPage_Default.Controls.Add(this.lblCountdown);
			this.tabPage_Default.Controls.Add(this.comboBox_staticText);
			this.tabPage_Default.Controls.Add(this.label2);
			this.tabPage_Default.Controls.Add(this.textBox_End);
			this.tabPage_Default.Controls.Add(this.label_End);
			this.tabPage_Default.Controls.Add(this.BtnOK_Default);
			this.tabPage_Default.Controls.Add(this.comboBox_Page);
			this.tabPage_Default.Controls.Add(this.label_Page);
			this.tabPage_Default.Controls.Add(this.textBox_Num);
			this.tabPage_Default.Controls.Add(this.label_SetNum);
			this.tabPage_Default.Controls.Add(this.comboBox_Command);
			this.tabPage_Default.Controls.Add(this.label1);
			this.tabPage_Default.Location = new Point(4, 24);
			this.tabPage_Default.Name = "tabPage_Default";
			this.tabPage_Default.Padding = new Padding(3);
			this.tabPage_Default.Size = new Size(287, 208);
			this.tabPage_Default.TabIndex = 0;
			this.tabPage_Default.Text = "默认";
			this.tabPage_Default.UseVisualStyleBackColor = true;
			this.comboBox_staticText.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_staticText.FormattingEnabled = true;
			this.comboBox_staticText.Items.AddRange(new object[]
			{
				"投票",
				"选举",
				"评级",
				"签到",
				"投影"
			});
			this.comboBox_staticText.Location = new Point(134, 67);
			this.comboBox_staticText.Name = "comboBox_staticText";
			this.comboBox_staticText.Size = new Size(129, 23);
			this.comboBox_staticText.TabIndex = 10;
			this.comboBox_staticText.Visible = false;
			this.label2.AutoSize = true;
			this.label2.Location = new Point(10, 70);
			this.label2.Name = "label2";
			this.label2.Size = new Size(67, 15);
			this.label2.TabIndex = 9;
			this.label2.Text = "设置名称：";
			this.label2.Visible = false;
			this.textBox_End.Location = new Point(134, 96);
			this.textBox_End.Name = "textBox_End";
			this.textBox_End.Size = new Size(129, 21);
			this.textBox_End.TabIndex = 8;
			this.textBox_End.Visible = false;
			this.label_End.AutoSize = true;
			this.label_End.Location = new Point(10, 101);
			this.label_End.Name = "label_End";
			this.label_End.Size = new Size(52, 15);
			this.label_End.TabIndex = 7;
			this.label_End.Text = "结   束：";
			this.label_End.Visible = false;
			this.BtnOK_Default.Location = new Point(87, 167);
			this.BtnOK_Default.Name = "BtnOK_Default";
			this.BtnOK_Default.Size = new Size(75, 23);
			this.BtnOK_Default.TabIndex = 6;
			this.BtnOK_Default.Text = "确定";
			this.BtnOK_Default.UseVisualStyleBackColor = true;
			this.BtnOK_Default.Click += new EventHandler(this.BtnOK_Default_Click);
			this.comboBox_Page.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_Page.FormattingEnabled = true;
			this.comboBox_Page.Location = new Point(134, 126);
			this.comboBox_Page.Name = "comboBox_Page";
			this.comboBox_Page.Size = new Size(129, 23);
			this.comboBox_Page.TabIndex = 5;
			this.comboBox_Page.Visible = false;
			this.label_Page.AutoSize = true;
			this.label_Page.Location = new Point(10, 129);
			this.label_Page.Name = "label_Page";
			this.label_Page.Size = new Size(67, 15);
			this.label_Page.TabIndex = 4;
			this.label_Page.Text = "投影页面：";
			this.label_Page.Visible = false;
			this.textBox_Num.Location = new Point(134, 65);
			this.textBox_Num.MaxLength = 4;
			this.textBox_Num.Name = "textBox_Num";
			this.textBox_Num.Size = new Size(129, 21);
			this.textBox_Num.TabIndex = 3;
			this.textBox_Num.Visible = false;
			this.textBox_Num.KeyPress += new KeyPressEventHandler(this.textBox_Num_KeyPress);
			this.label_SetNum.AutoSize = true;
			this.label_SetNum.Location = new Point(10, 70);
			this.label_SetNum.Name = "label_SetNum";
			this.label_SetNum.Size = new Size(67, 15);
			this.label_SetNum.TabIndex = 2;
			this.label_SetNum.Text = "设置人数：";
			this.label_SetNum.Visible = false;
			this.comboBox_Command.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox_Command.FormattingEnabled = true;
			this.comboBox_Command.Items.AddRange(new object[]
			{
				"投票",
				"选举",
				"评级",
				"签到",
				"投影"
			});
			this.comboBox_Command.Location = new Point(134, 34);
			this.comboBox_Command.Name = "comboBox_Command";
			this.comboBox_Command.Size = new Size(129, 23);
			this.comboBox_Command.TabIndex = 1;
			this.comboBox_Command.SelectedIndexChanged += new EventHandler(this.comboBox_Command_SelectedIndexChanged);
			this.label1.AutoSize = true;
			this.label1.Location = new Point(10, 38);
			this.label1.Name = "label1";
			this.label1.Size = new Size(52, 15);
			this.label1.TabIndex = 0;
			this.label1.Text = "命   令：";
			this.tabPage_Define.Controls.Add(this.BtnOK_Define);
			this.tabPage_Define.Controls.Add(this.label7);
			this.tabPage_Define.Controls.Add(this.textBox_Time);
			this.tabPage_Define.Controls.Add(this.textBox_Name);
			this.tabPage_Define.Controls.Add(this.textBox_hex);
			this.tabPage_Define.Controls.Add(this.label6);
			this.tabPage_Define.Controls.Add(this.label5);
			this.tabPage_Define.Controls.Add(this.label4);
			this.tabPage_Define.Location = new Point(4, 24);
			this.tabPage_Define.Name = "tabPage_Define";
			this.tabPage_Define.Padding = new Padding(3);
			this.tabPage_Define.Size = new Size(287, 208);
			this.tabPage_Define.TabIndex = 1;
			this.tabPage_Define.Text = "自定义";
			this.tabPage_Define.UseVisualStyleBackColor = true;
			this.tabPage_Define.Click += new EventHandler(this.tabPage_Define_Click);
			this.BtnOK_Define.Location = new Point(102, 156);
			this.BtnOK_Define.Name = "BtnOK_Define";
			this.BtnOK_Define.Size = new Size(75, 23);
			this.BtnOK_Define.TabIndex = 0;
			this.BtnOK_Define.Text = "确定";
			this.BtnOK_Define.UseVisualStyleBackColor = true;
			this.BtnOK_Define.Click += new EventHandler(this.BtnOK_Define_Click);
			this.label7.AutoSize = true;
			this.label7.Location = new Point(239, 109);
			this.label7.Name = "label7";
			this.label7.Size = new Size(25, 15);
			this.label7.TabIndex = 6;
			this.label7.Text = "ms";
			this.textBox_Time.Location = new Point(125, 104);
			this.textBox_Time.MaxLength = 4;
			this.textBox_Time.Name = "textBox_Time";
			this.textBox_Time.Size = new Size(108, 21);
			this.textBox_Time.TabIndex = 5;
			this.textBox_Time.KeyPress += new KeyPressEventHandler(this.textBox_Time_KeyPress);
			this.textBox_Name.Location = new Point(125, 67);
			this.textBox_Name.MaxLength = 10;
			this.textBox_Name.Name = "textBox_Name";
			this.textBox_Name.Size = new Size(142, 21);
			this.textBox_Name.TabIndex = 4;
			this.textBox_hex.Location = new Point(125, 30);
			this.textBox_hex.Name = "textBox_hex";
			this.textBox_hex.Size = new Size(142, 21);
			this.textBox_hex.TabIndex = 3;
			this.textBox_hex.TextChanged += new EventHandler(this.textBox_hex_TextChanged);
			this.textBox_hex.KeyPress += new KeyPressEventHandler(this.textBox_hex_KeyPress);
			this.label6.AutoSize = true;
			this.label6.Location = new Point(19, 109);
			this.label6.Name = "label6";
			this.label6.Size = new Size(91, 15);
			this.label6.TabIndex = 2;
			this.label6.Text = "长按发送间隔：";
			this.label5.AutoSize = true;
			this.label5.Location = new Point(19, 72);
			this.label5.Name = "label5";
			this.label5.Size = new Size(43, 15);
			this.label5.TabIndex = 1;
			this.label5.Text = "名字：";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(19, 35);
			this.label4.Name = "label4";
			this.label4.Size = new Size(91, 15);
			this.label4.TabIndex = 0;
			this.label4.Text = "十六进制协议：";
			this.lblCountdown.AutoSize = true;
			this.lblCountdown.Location = new Point(10, 101);
			this.lblCountdown.Name = "lblCountdown";
			this.lblCountdown.Size = new Size(58, 15);
			this.lblCountdown.TabIndex = 11;
			this.lblCountdown.Text = "倒计时 ：";
			this.lblCountdown.Visible = false;
			this.countdownPicker.CustomFormat = "HH:mm:ss";
			this.countdownPicker.Format = DateTimePickerFormat.Custom;
			this.countdownPicker.Location = new Point(134, 96);
			this.countdownPicker.Name = "countdownPicker";
			this.countdownPicker.ShowUpDown = true;
			this.countdownPicker.Size = new Size(129, 21);
			this.countdownPicker.TabIndex = 12;
			this.countdownPicker.Value = new DateTime(2020, 6, 19, 0, 0, 0, 0);
			base.AutoScaleDimensions = new SizeF(7f, 15f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(292, 238);
			base.Controls.Add(this.tabControl1);
			this.Font = new Font("Arial", 9f);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			base.Name = "ButtonSet";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "设置";
			base.Load += new EventHandler(this.ButtonSet_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage_Default.ResumeLayout(false);
			this.tabPage_Default.PerformLayout();
			this.tabPage_Define.ResumeLayout(false);
			this.tabPage_Define.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
