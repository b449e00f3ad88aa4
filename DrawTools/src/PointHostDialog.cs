/*
 * Lets the user pick or type the host address a volume meter points to, and whether it is the
 * master channel; IP and IsMaster are set only in the confirm callback.
 */
using Code;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 音量表指向的主机：从页面上的主机地址中选择（也可输入），以及是否为主机的主通道
	/// </summary>
	public class PointHostDialog : NumberInputForm
	{
		public string IP;

		public bool IsMaster;

		public PointHostDialog(List<string> hostList, string ip, bool isMaster)
		{
			this.Text = LanguageHelper.get("point_host_dialog_title");
			ComboBox host = AddRow(LanguageHelper.get("point_host_dialog_host"), new ComboBox());
			host.Items.AddRange(hostList.ToArray());
			host.Text = ip;
			// With no starting address, the first host in the list is preselected.
			if (host.Text == "" && host.Items.Count > 0)
				host.SelectedIndex = 0;
			CheckBox master = AddRow(LanguageHelper.get("point_host_dialog_master"), new CheckBox());
			master.Checked = isMaster;
			AddButtons(delegate
			{
				this.IP = host.Text;
				this.IsMaster = master.Checked;
			});
		}
	}
}
