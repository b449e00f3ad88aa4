/*
 * Edits a host's speech, nameplate display and voting options. On OK it writes them back to the
 * host and calls SendHostConfigure once all fields are set. The sign-vote flag is also copied to
 * the current meeting when one exists. Display mode appears as one drop-down over three host flags
 * and is saved back so exactly one of those flags is set.
 */
using Code;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 主机基本设置：发言（申请即开、禁止发言、话筒模式、同时开启话筒数）、座牌显示内容、
	/// 表决（先签到后表决、首次按键有效、记名表决）。确定后写回主机并把配置发给主机
	/// （SendHostConfigure）；记名表决同时记到当前会议上。
	/// </summary>
	public class HostSetup : NumberInputForm
	{
		public HostSetup(RootNodeSingle root, DrawHost host)
		{
			this.Text = LanguageHelper.get("draw_host_right_menu_base_setting");
			CheckBox enableSpeech = AddRow(LanguageHelper.get("host_setup_enable_speech"), host.enablespeech);
			CheckBox forbidSpeech = AddRow(LanguageHelper.get("host_setup_forbid_speech"), host.forbidspeech);
			ComboBox micMode = AddRow(LanguageHelper.get("host_setup_mic_mode"), new ComboBox());
			micMode.DropDownStyle = ComboBoxStyle.DropDownList;
			for (int i = 0; i < 4; i++)
			{
				micMode.Items.Add(string.Format(LanguageHelper.get("host_setup_mic_mode_n"), i + 1));
			}
			// The four entries are labelled 1 to 4 but map to mickmode 0 to 3, and any other
			// stored value opens on the first mode.
			micMode.SelectedIndex = host.mickmode >= 0 && host.mickmode < 4 ? host.mickmode : 0;
			NumericUpDown maxTall = AddRow(LanguageHelper.get("host_setup_max_tall"), 0, 3, System.Math.Max(0, System.Math.Min(3, host.maxtall)));
			ComboBox show = AddRow(LanguageHelper.get("host_setup_show"), new ComboBox());
			show.DropDownStyle = ComboBoxStyle.DropDownList;
			show.Items.AddRange(new object[]
			{
				LanguageHelper.get("host_setup_show_name"),
				LanguageHelper.get("host_setup_show_office"),
				LanguageHelper.get("host_setup_show_both")
			});
			// Flags are checked in the order both, office, name, and with none set the box opens
			// on both; e.g. showname and showoffice both true opens on office.
			show.SelectedIndex = host.showboth ? 2 : host.showoffice ? 1 : host.showname ? 0 : 2;
			CheckBox mustSign = AddRow(LanguageHelper.get("host_setup_must_sign"), host.mustsign);
			CheckBox firstEnable = AddRow(LanguageHelper.get("host_setup_first_enable"), host.firstenable);
			CheckBox signVote = AddRow(LanguageHelper.get("host_setup_sign_vote"), host.IsSignVote);
			AddButtons(delegate
			{
				host.enablespeech = enableSpeech.Checked;
				host.forbidspeech = forbidSpeech.Checked;
				host.mickmode = micMode.SelectedIndex;
				host.maxtall = (int)maxTall.Value;
				host.showname = show.SelectedIndex == 0;
				host.showoffice = show.SelectedIndex == 1;
				host.showboth = show.SelectedIndex == 2;
				host.mustsign = mustSign.Checked;
				host.firstenable = firstEnable.Checked;
				host.IsSignVote = signVote.Checked;
				if (root.CurMeet != null)
					root.CurMeet.IsSignVote = host.IsSignVote;
				host.SendHostConfigure();
			});
		}
	}
}
