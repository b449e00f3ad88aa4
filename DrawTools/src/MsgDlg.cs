/*
 * Asks for a text message and, on OK, sends it over the current meeting's connection to every
 * selected seat, one UnitMessage per seat's unit number.
 */
using Code;
using Code.DataInfo;
using NetCommunicate;
using System.Linq;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// 给选中的单位发短消息（ProtocolAssembly.UnitMessage，经当前会议的主机发出）
	/// </summary>
	public class MsgDlg : NumberInputForm
	{
		public MsgDlg(DrawArea drawArea)
		{
			this.Text = LanguageHelper.get("draw_rect_right_menu_send_message");
			TextBox message = AddRow(LanguageHelper.get("msg_dlg_text"), new TextBox());
			AddButtons(delegate
			{
				// Returning false keeps the dialog open. A message of only spaces counts as empty,
				// but the untrimmed text is what gets sent.
				if (message.Text.Trim().Length == 0)
				{
					MessageBox.Show(LanguageHelper.get("msg_dlg_text_not_empty"));
					return false;
				}
				MeetNode meet = RootNodeSingle.GetInstance().CurMeet;
				if (!meet.ExistConnecton())
				{
					MessageBox.Show(LanguageHelper.get("draw_rect_host_not_connect"), "Stop", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				// Shapes in the selection that are not seats are skipped. If nothing is selected,
				// the dialog still closes with OK and nothing is sent.
				foreach (DrawRectangle seat in drawArea.drawAreaDoc.GraphicsList.Selection.OfType<DrawRectangle>())
				{
					meet.SendAll(ProtocolAssembly.UnitMessage(seat.MicID, message.Text));
				}
				return true;
			});
		}
	}
}
