/*
 * Edits a seat's desk-card name and position and, on confirm, stores them on the seat and
 * broadcasts an UpdateNameOffice command to the current meeting.
 */
using Code;
using NetCommunicate;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 更新一个座位的座牌：姓名和职务（打开前已从人员表刷新，可再改），确定后写回座位并发给主机
	/// （ProtocolAssembly.UpdateNameOffice，空的一项补零，同“更新选中座牌”）。两项都空时不发。
	/// </summary>
	public class SendMessage : NumberInputForm
	{
		public SendMessage(string hostIp, DrawRectangle owner, GraphicsList list)
		{
			this.Text = LanguageHelper.get("draw_rect_right_menu_deskcard_update");
			TextBox name = AddRow(LanguageHelper.get("Global_Name"), new TextBox());
			name.Text = owner.personName;
			TextBox position = AddRow(LanguageHelper.get("senator_info_position"), new TextBox());
			position.Text = owner.position;
			AddButtons(delegate
			{
				if (name.Text == "" && position.Text == "")
				{
					MessageBox.Show(LanguageHelper.get("send_message_empty"));
					return false;
				}
				// The seat is updated before sending, so it keeps the new text even when CurMeet
				// is null, in which case nothing is sent.
				owner.personName = name.Text;
				owner.position = position.Text;
				string empty = "00000000000000000000000000000000";
				RootNodeSingle.GetInstance().CurMeet?.SendAll(ProtocolAssembly.UpdateNameOffice(ConverHex.ConverToHex(4, owner.MicID),
					name.Text == "" ? empty : ConverHex.ConverToGBK(name.Text),
					position.Text == "" ? empty : ConverHex.ConverToGBK(position.Text)));
				return true;
			});
		}
	}
}
