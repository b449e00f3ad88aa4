/*
 * Edits a host's audio levels and feature switches. On OK it writes every value back to the host
 * object and then calls SendHostConfigure, so the configuration it sends carries the edits. Level
 * rows clamp the host's current value into their range before the spinner is built, and check box
 * rows start from the host's flags. Nothing on the host changes until OK.
 */
using Code;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 主机高级设置：音量（输入、输出 -40..6，高音、低音 -12..12，红外接收 -6..6，取最小值时不下发）、
	/// 语言、AGC/ANC/AFC、IC 卡更新、禁止单元发起签到或表决、必须插 IC 卡、茶水服务、扬声器。
	/// 确定后写回主机并把配置发给主机（SendHostConfigure）。
	/// </summary>
	public class HostAdvanceSetup : NumberInputForm
	{
		public HostAdvanceSetup(RootNodeSingle root, DrawHost host)
		{
			this.Text = LanguageHelper.get("draw_host_right_menu_high_level_setting");
			NumericUpDown input = Level("host_advance_setup_input", -40, 6, host.inputvalue);
			NumericUpDown output = Level("host_advance_setup_output", -40, 6, host.outputvalue);
			NumericUpDown high = Level("host_advance_setup_high", -12, 12, host.hightvoice);
			NumericUpDown low = Level("host_advance_setup_low", -12, 12, host.lowvoice);
			NumericUpDown infra = Level("host_advance_setup_infra", -6, 6, host.infra);
			// The two language boxes are independent, so both, one or neither can be ticked.
			CheckBox english = AddRow(LanguageHelper.get("host_advance_setup_english"), host.isenglish);
			CheckBox chinese = AddRow(LanguageHelper.get("host_advance_setup_chinese"), host.ischinese);
			CheckBox agc = AddRow("AGC", host.isagc);
			CheckBox anc = AddRow("ANC", host.isanc);
			CheckBox afc = AddRow("AFC", host.isafc);
			CheckBox icUpdate = AddRow(LanguageHelper.get("host_advance_setup_ic_update"), host.icupdown);
			CheckBox forbidSign = AddRow(LanguageHelper.get("host_advance_setup_forbid_sign"), host.issign);
			CheckBox forbidVote = AddRow(LanguageHelper.get("host_advance_setup_forbid_vote"), host.isvote);
			CheckBox icCard = AddRow(LanguageHelper.get("host_advance_setup_ic_card"), host.isiccard);
			CheckBox water = AddRow(LanguageHelper.get("host_advance_setup_water"), host.iswater);
			CheckBox speaker = AddRow(LanguageHelper.get("host_advance_setup_speaker"), host.speaker);
			AddButtons(delegate
			{
				host.inputvalue = (int)input.Value;
				host.outputvalue = (int)output.Value;
				host.hightvoice = (int)high.Value;
				host.lowvoice = (int)low.Value;
				host.infra = (int)infra.Value;
				host.isenglish = english.Checked;
				host.ischinese = chinese.Checked;
				host.isagc = agc.Checked;
				host.isanc = anc.Checked;
				host.isafc = afc.Checked;
				host.icupdown = icUpdate.Checked;
				host.issign = forbidSign.Checked;
				host.isvote = forbidVote.Checked;
				host.isiccard = icCard.Checked;
				host.iswater = water.Checked;
				host.speaker = speaker.Checked;
				// Called last, after all sixteen host fields have been assigned.
				host.SendHostConfigure();
			});
		}

		/// <summary>
		/// Adds a numeric row whose label is the translated key. A stored value outside
		/// minimum..maximum is pulled to the nearest end, e.g. an input level of -50 opens as -40
		/// and an infrared level of 9 opens as 6.
		/// </summary>
		private NumericUpDown Level(string key, int minimum, int maximum, int value)
		{
			return AddRow(LanguageHelper.get(key), minimum, maximum, System.Math.Max(minimum, System.Math.Min(maximum, value)));
		}
	}
}
