/*
 * Edits a host's main and backup addresses and connects, disconnects or cancels a connection from
 * the same dialog. OK validates both addresses and rejects a main address already used by another
 * host on the page. It then stores the addresses, clears the pending config list, connects to the
 * main or backup address and calls SendHostConfigure. The status label is refreshed at creation,
 * after a disconnect click, and whenever the meeting's client for this host raises
 * HostSetDialogEvent. That handler is detached when the form closes.
 */
using Code;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 主机的网络设置：主机地址和备用地址（端口固定为 10166），连接（主地址或备用地址）或断开，
	/// 并显示连接状态。连接时主机的配置（SendHostConfigure）排队，连上后发给主机。
	/// </summary>
	public class HostSetupDialog : NumberInputForm
	{
		private DrawHost host;

		private Label state;

		public HostSetupDialog(DrawHost host, List<string> sendConfigList, string ip, string ipBak, string s, List<string> hostList)
		{
			this.host = host;
			this.Text = LanguageHelper.get("Global_NetworkSettings");
			TextBox address = AddRow(LanguageHelper.get("host_setup_dialog_ip"), new TextBox());
			address.Text = ip;
			TextBox backup = AddRow(LanguageHelper.get("host_setup_dialog_ip_bak"), new TextBox());
			backup.Text = ipBak;
			CheckBox useBackup = AddRow(LanguageHelper.get("host_setup_dialog_use_bak"), new CheckBox());
			state = AddRow(LanguageHelper.get("host_setup_dialog_state"), new Label());
			ShowState();
			AddButtons(delegate
			{
				IPAddress parsed;
				// Both fields must parse as IP addresses, so an empty backup address is refused
				// too; nothing on the host changes until this check passes.
				if (!IPAddress.TryParse(address.Text.Trim(), out parsed) || !IPAddress.TryParse(backup.Text.Trim(), out parsed))
				{
					MessageBox.Show(LanguageHelper.get("host_setup_dialog_bad_ip"));
					return false;
				}
				// hostList 是页面上所有主机的地址，其中也有本主机现在的地址
				string main = address.Text.Trim();
				// The host's own entry is allowed once when the address is unchanged, so an
				// unchanged address found twice, or a new address found at all, is a clash.
				if (hostList.Count(h => h == main) > (main == host.ip ? 1 : 0))
				{
					MessageBox.Show(LanguageHelper.get("host_setup_dialog_ip_used"));
					return false;
				}
				host.ip = main;
				host.ipBak = backup.Text.Trim();
				// 上次没发出去的配置不再发
				sendConfigList.Clear();
				host.DigConnect(useBackup.Checked ? host.ipBak : host.ip);
				host.SendHostConfigure();
				return true;
			});
			Button connect = (Button)AcceptButton;
			connect.Text = LanguageHelper.get("host_setup_dialog_connect");
			Button disconnect = new Button();
			disconnect.Location = new Point(270, connect.Top);
			disconnect.Size = connect.Size;
			disconnect.Text = LanguageHelper.get("host_setup_dialog_disconnect");
			disconnect.Click += delegate
			{
				// A connection still in progress is cancelled rather than torn down, and the label
				// is updated at once without waiting for an event.
				if (host.ConState == DrawHost.ConnectState.Connecting)
					host.CancelConnect();
				else
					host.DigUnConnect();
				ShowState();
			};
			Controls.Add(disconnect);
			ClientSize = new Size(370, ClientSize.Height);
			NetCommunicate.MyNetClient client = RootNodeSingle.GetInstance().CurMeet.GetClientByIdx(host.clientIndex);
			if (client != null)
			{
				client.HostSetDialogEvent += Client_HostSetDialogEvent;
				FormClosed += delegate
				{
					client.HostSetDialogEvent -= Client_HostSetDialogEvent;
				};
			}
		}

		/// <summary>
		/// 连接状态在网络线程上报告（DrawHost 先据此改 ConState）
		/// </summary>
		private void Client_HostSetDialogEvent(object sender, Excel.EventClass.TEventArgs e)
		{
			// BeginInvoke posts ShowState to the UI thread without blocking the caller; it needs a
			// window handle, hence the check.
			if (IsHandleCreated)
				BeginInvoke(new Action(ShowState));
		}

		private void ShowState()
		{
			switch (host.ConState)
			{
				case DrawHost.ConnectState.Connect:
					state.Text = LanguageHelper.get("host_setup_dialog_connected");
					break;
				case DrawHost.ConnectState.Connecting:
					state.Text = LanguageHelper.get("host_setup_dialog_connecting");
					break;
				default:
					state.Text = LanguageHelper.get("host_setup_dialog_disconnected");
					break;
			}
		}
	}
}
