/*
 * Represents one seat microphone unit on a drawing canvas. It paints the unit's image, ID number,
 * optional signal and battery indicators and a status caption, and offers a right-click menu for
 * editing IDs, seat row and number, roles and device updates. Mic and wait state are mirrored into
 * the shared apply map and sent to the current meeting connection as protocol packets. Draw
 * re-chooses the image through Judgeimage only while enforce is set. Judgeimage picks from
 * ImagePath by the canvas's current mode, the mic, wait and call flags, the chairman flag and the
 * vote ticket, and SaveToDataBase queues one insert row per unit.
 */
using Code;
using Code.DataInfo;
using Code.Sqlite;
using NetCommunicate;
using Role;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DrawTools
{
	/// <summary>
	/// Seat unit shape: layout, selection, ID and scale come from DrawRectangleBase, while this
	/// class holds the person data, device status and display flags that Draw and Judgeimage read
	/// and the menu handlers change.
	/// </summary>
	public class DrawRectangle : DrawRectangleBase
	{
		/// <summary>
		/// Metafile drawn for the unit. Constructors start it at the default mic image, Judgeimage
		/// replaces it according to state, and forbidden forces the stop image at draw time.
		/// </summary>
		public Metafile image;
		/// <summary>
		/// Vote choice read by Judgeimage in signed voting: "no" for nothing cast yet, or "1" to
		/// "5". Any other value matches no branch, so the image keeps its previous value.
		/// </summary>
		public string ticket = "no";
		/// <summary>
		/// Saved as SHOWNAME ("1" or "0") by SaveToDataBase; showPosition below is saved the same
		/// way as SHOWID.
		/// </summary>
		public bool showName;
		public bool showPosition;
		public string personName = string.Empty;
		public string position = "";
		/// <summary>
		/// In Draw, a non-empty sex value is put in front of the name only when the language is
		/// fr-FR.
		/// </summary>
		public string sex = "";
		public string nation = "";
		public string birthPlace = "";
		public string birthDay = "";
		public string graduateCollege = "";
		public string about = "";
		public bool canTalk = true;
		public bool canVote = true;
		public bool canWater = true;
		public bool canCheck = true;
		public bool canLaunchVote = true;
		public bool canLaunchCheck = true;
		/// <summary>
		/// Cleared by Draw the first time a signal level 0 to 4 is painted; isSetBatchFirst is
		/// cleared the same way for the first battery value in range.
		/// </summary>
		public bool isSetXinhaoFrist = true;
		public bool isSetBatchFirst = true;
		/// <summary>
		/// Singleton cached at construction. Menu handlers reach the current meeting connection,
		/// its database and the main form through it; a null CurMeet makes the SendAll calls do
		/// nothing.
		/// </summary>
		private RootNodeSingle m_RootNodeSingle = RootNodeSingle.GetInstance();
		/// <summary>
		/// When true, Draw adds the signal bars and the battery box above the ID text.
		/// </summary>
		public bool isShowNetStatus;
		/// <summary>
		/// Battery level as a percent. Only values 1 to 100 are drawn: red up to 20, yellow from 21
		/// to 50, white from 51 to 100.
		/// </summary>
		public int batchPrecent;
		/// <summary>
		/// Signal strength for Draw. 0 draws two red crosses, 1 to 4 fill that many of the four
		/// bars, and any other value, including the default 5, draws no bars.
		/// </summary>
		public int xinhao = 5;
		/// <summary>
		/// Set only by Judgeimage in breakdown mode, together with isGreen; null when isbreakdown
		/// is null.
		/// </summary>
		public string onlineText;
		public bool isGreen;
		private bool openMic;
		public bool IsSign = false;
		/// <summary>
		/// Repaint request: Draw calls Judgeimage only while this is true and clears it at the end
		/// of every Draw, so set it before a refresh whenever any state below changes.
		/// </summary>
		public bool enforce;
		/// <summary>
		/// Pending service call. It selects the water variants of the images and enables menu item
		/// 11; the deal handler clears it for each selected unit.
		/// </summary>
		public bool callwater;
		/// <summary>
		/// Chooses between the online and leave images in online mode.
		/// </summary>
		public bool isonline;
		/// <summary>
		/// Fault state: true or false once known, null when unknown. Meeting and breakdown modes
		/// treat null as a third case.
		/// </summary>
		public bool? isbreakdown;
		/// <summary>
		/// Cleared at the start of each Judgeimage pass and set again only in breakdown mode when
		/// isbreakdown has a value.
		/// </summary>
		public bool isDrawbreakdownimage;
		/// <summary>
		/// IC sign-in state for the IC sign mode: true shows the signed image, false the unsigned
		/// one, null the leave image.
		/// </summary>
		public bool? isicsign;
		/// <summary>
		/// Built on first use by OpenContextMenu. Its items are addressed by position, so the order
		/// set in InitContextMenu is fixed.
		/// </summary>
		private ContextMenuStrip contextMenu = new ContextMenuStrip();
		/// <summary>
		/// Caption drawn over the image; both this flag and showText are normally set through
		/// setShowText.
		/// </summary>
		public bool isShowText;
		public string showText = string.Empty;
		/// <summary>
		/// Caption brush; setShowText replaces it with the shared white or black stock brush.
		/// </summary>
		public Brush forceColor = new SolidBrush(Color.White);
		public bool noMic;
		public bool noVote;
		public bool noCard;
		public bool noMessage;
		private bool isWatiOpenMic;
		/// <summary>
		/// Seat row and number. SeatID formats and parses them, and the row and number menu items
		/// set them for all selected units.
		/// </summary>
		public int row = 1;
		public int number = 1;
		/// <summary>
		/// Forbidden units always draw the stop image, and Draw skips Judgeimage for them.
		/// </summary>
		public bool forbidden;
		/// <summary>
		/// Type name returned by the Type property.
		/// </summary>
		private const string entryUnit = "Rect";

		/// <summary>
		/// Seat label built as row, localized row word, number and localized number word, for
		/// example row 3 and number 12 give "3" + row word + "12" + number word.
		/// </summary>
		public string SeatID
		{
			get
			{
				return row.ToString() + Code.LanguageHelper.get("page_draw_from_row") + number + Code.LanguageHelper.get("page_draw_from_number");
			}
			set
			{
				// Parsing expects a one-character row marker and a one-character suffix after the
				// number.
				string str = value;
				// The literal marker is searched first, then the localized row word, so text in
				// either form can be read back.
				int startIndex = str.IndexOf("排");
				if (startIndex < 0)
					startIndex = str.IndexOf(Code.LanguageHelper.get("page_draw_from_row"));
				// With no marker found, both row and number are reset to 0.
				if (startIndex < 0)
				{
					row = 0;
					number = 0;
				}
				else
				{
					int result1 = 0;
					int result2 = 0;
					// Text before the marker becomes the row; if it is not an integer, the old row
					// is kept.
					if (int.TryParse(str.Substring(0, startIndex), out result1))
						row = result1;
					// The number is the text between the marker and the last character. For
					// "12X7Y" with X as the marker: startIndex is 2, row is 12, Substring(3, 5 - 2
					// - 2 = 1) gives "7". If parsing fails, the old number is kept.
					if (!int.TryParse(str.Substring(startIndex + 1, str.Length - startIndex - 2), out result2))
						return;
					number = result2;
				}
			}
		}

		/// <summary>
		/// Caption position code stored by setShowText; Judgeimage passes 1 or 2.
		/// </summary>
		public int tPos = 1;

		/// <summary>
		/// Selects the Chairman_ variants of every image in Judgeimage.
		/// </summary>
		public bool Ischairman;

		public bool Isrepresent;

		public bool IsMick;

		public bool IsVote;

		public bool Isdesktop;

		/// <summary>
		/// Filled from the owner's database file name in the sized constructor and saved as
		/// MeetName.
		/// </summary>
		public string meetname = "";

		/// <summary>
		/// Mic state. The setter records the new value and keeps the shared apply map in step with
		/// it.
		/// </summary>
		public bool OpenMic
		{
			get
			{
				return openMic;
			}
			set
			{
				openMic = value;
				if (openMic)
				{
					// Opening sends the restore-indicator packet for this ID to all connections of
					// the current meeting, if there is one.
					RootNodeSingle.GetInstance().CurMeet?.SendAll(ProtocolAssembly.RestoreIndicatorLight(MicID));
					// Opening only marks an existing apply entry as speaking; it never adds a new
					// one.
					if (!BackSendInfo.getInstance().ApplyInfoMap.ContainsKey(MicID))
						return;
					BackSendInfo.getInstance().ApplyInfoMap[MicID].IsSpeaking = true;
				}
				else
				{
					if (!BackSendInfo.getInstance().ApplyInfoMap.ContainsKey(MicID))
						return;
					ApplyInfo applyInfo;
					// Closing removes the whole apply entry for this ID and marks the removed
					// record as no longer speaking.
					BackSendInfo.getInstance().ApplyInfoMap.TryRemove(MicID, out applyInfo);
					applyInfo.IsSpeaking = false;
				}
			}
		}

		/// <summary>
		/// Waiting-to-speak state. Setting it sends the matching indicator packet and rewrites this
		/// ID's apply entry.
		/// </summary>
		public bool IsWatiOpenMic
		{
			get
			{
				return isWatiOpenMic;
			}
			set
			{
				isWatiOpenMic = value;
				if (isWatiOpenMic)
				{
					// Entering the wait state shows the green light on the device for this ID.
					RootNodeSingle.GetInstance().CurMeet?.SendAll(ProtocolAssembly.ShowGreenLight(MicID));
					// Any earlier entry is removed first, so TryAdd then stores a fresh record
					// with only IsWait set.
					if (BackSendInfo.getInstance().ApplyInfoMap.ContainsKey(MicID))
					{
						ApplyInfo applyInfo;
						BackSendInfo.getInstance().ApplyInfoMap.TryRemove(MicID, out applyInfo);
					}
					ApplyInfo applyInfo2 = new ApplyInfo()
					{
						ApplyId = MicID,
						IsWait = true
					};
					BackSendInfo.getInstance().ApplyInfoMap.TryAdd(MicID, applyInfo2);
				}
				else
				{
					// Leaving the wait state restores the indicator and clears IsWait on an
					// existing entry.
					RootNodeSingle.GetInstance().CurMeet?.SendAll(ProtocolAssembly.RestoreIndicatorLight(MicID));
					if (!BackSendInfo.getInstance().ApplyInfoMap.ContainsKey(MicID))
						return;
					BackSendInfo.getInstance().ApplyInfoMap[MicID].IsWait = false;
					// While the mic is open the entry is kept, so the speaking record survives the
					// end of the wait.
					if (OpenMic)
						return;
					ApplyInfo applyInfo;
					BackSendInfo.getInstance().ApplyInfoMap.TryRemove(MicID, out applyInfo);
					applyInfo.IsSpeaking = false;
				}
			}
		}

		/// <summary>
		/// Bare constructor used by Clone, which then copies every field it needs.
		/// </summary>
		public DrawRectangle()
		{
		}

		/// <summary>
		/// Positioned constructor: the size is taken from the default mic image, and the meeting
		/// name comes from the owner's database if an owner is set.
		/// </summary>
		public DrawRectangle(float x, float y, float width, float height, DrawArea mcontrol)
		{
			ParentControl = mcontrol;
			image = ImagePath.micImagePath;
			Rectangle = new RectangleF(x, y, (float)image.Width, (float)image.Height);
			// Without an owner, meetname stays empty.
			if (ParentControl.Owner == null)
				return;
			meetname = ParentControl.Owner.Model_mynode.Sqlite.Filename;
		}

		/// <summary>
		/// Positioned constructor that also runs the base Initialize after setting the image and
		/// bounds.
		/// </summary>
		public DrawRectangle(float x, float y, DrawArea mcontrol)
		{
			ParentControl = mcontrol;
			image = ImagePath.micImagePath;
			Rectangle = new RectangleF(x, y, (float)image.Width, (float)image.Height);
			Initialize();
		}

		/// <summary>
		/// Builds 17 entries in a fixed order: 0 mic toggle, 1 separator, 2 and 3 ID plus and
		/// minus, 4 sort, 5 edit ID, 6 separator, 7 role, 8 info, 9 separator, 10 message, 11 tea,
		/// 12 and 13 single and multi desk card update, 14 separator, 15 row, 16 number.
		/// OpenContextMenu indexes these positions directly.
		/// </summary>
		public override void InitContextMenu()
		{
			// The menu is emptied first, so a rebuild after a language change does not append a
			// second set of items.
			contextMenu.Items.Clear();
			ToolStripMenuItem toolStripMenuItem1 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_open_mic"));
			toolStripMenuItem1.CheckOnClick = true;
			toolStripMenuItem1.Checked = false;
			contextMenu.Items.Add(toolStripMenuItem1);
			toolStripMenuItem1.Click -= new EventHandler(itemOpenMic_Click);
			toolStripMenuItem1.Click += new EventHandler(itemOpenMic_Click);
			contextMenu.Items.Add(new ToolStripSeparator());
			ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_id_add_one"));
			contextMenu.Items.Add(toolStripMenuItem2);
			toolStripMenuItem2.Click -= new EventHandler(itemAddID_Click);
			toolStripMenuItem2.Click += new EventHandler(itemAddID_Click);
			ToolStripMenuItem toolStripMenuItem3 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_id_substract_one"));
			contextMenu.Items.Add(toolStripMenuItem3);
			toolStripMenuItem3.Click -= new EventHandler(itemReduceID_Click);
			toolStripMenuItem3.Click += new EventHandler(itemReduceID_Click);
			ToolStripMenuItem toolStripMenuItem4 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_id_sort"));
			contextMenu.Items.Add(toolStripMenuItem4);
			toolStripMenuItem4.Click -= new EventHandler(itemSortID_Click);
			toolStripMenuItem4.Click += new EventHandler(itemSortID_Click);
			ToolStripMenuItem toolStripMenuItem5 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_id_edit"));
			contextMenu.Items.Add(toolStripMenuItem5);
			toolStripMenuItem5.Click -= new EventHandler(itemID_Click);
			toolStripMenuItem5.Click += new EventHandler(itemID_Click);
			contextMenu.Items.Add(new ToolStripSeparator());
			ToolStripMenuItem toolStripMenuItem6 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_role"));
			contextMenu.Items.Add(toolStripMenuItem6);
			toolStripMenuItem6.Click -= new EventHandler(itemPropety_Click);
			toolStripMenuItem6.Click += new EventHandler(itemPropety_Click);
			ToolStripMenuItem toolStripMenuItem7 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_info"));
			contextMenu.Items.Add(toolStripMenuItem7);
			toolStripMenuItem7.Click -= new EventHandler(itemInfo_Click);
			toolStripMenuItem7.Click += new EventHandler(itemInfo_Click);
			contextMenu.Items.Add(new ToolStripSeparator());
			ToolStripMenuItem toolStripMenuItem8 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_send_message"));
			contextMenu.Items.Add(toolStripMenuItem8);
			toolStripMenuItem8.Click -= new EventHandler(itemSendMsg_Click);
			toolStripMenuItem8.Click += new EventHandler(itemSendMsg_Click);
			ToolStripMenuItem toolStripMenuItem9 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_tea"));
			contextMenu.Items.Add(toolStripMenuItem9);
			toolStripMenuItem9.Click -= new EventHandler(itemDeal_Click);
			toolStripMenuItem9.Click += new EventHandler(itemDeal_Click);
			ToolStripMenuItem toolStripMenuItem10 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_deskcard_update"));
			contextMenu.Items.Add(toolStripMenuItem10);
			toolStripMenuItem10.Click += new EventHandler(itemUpdate_Click);
			ToolStripMenuItem toolStripMenuItem11 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_deskcards_update"));
			contextMenu.Items.Add(toolStripMenuItem11);
			toolStripMenuItem11.Click -= new EventHandler(itemSelectUpdate_Click);
			toolStripMenuItem11.Click += new EventHandler(itemSelectUpdate_Click);
			contextMenu.Items.Add(new ToolStripSeparator());
			ToolStripMenuItem toolStripMenuItem12 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_set_row"));
			contextMenu.Items.Add(toolStripMenuItem12);
			toolStripMenuItem12.Click -= new EventHandler(itemSetRow_Click);
			toolStripMenuItem12.Click += new EventHandler(itemSetRow_Click);
			ToolStripMenuItem toolStripMenuItem13 = new ToolStripMenuItem(Code.LanguageHelper.get("draw_rect_right_menu_set_number"));
			contextMenu.Items.Add(toolStripMenuItem13);
			toolStripMenuItem13.Click -= new EventHandler(itemSetNumber_Click);
			toolStripMenuItem13.Click += new EventHandler(itemSetNumber_Click);
			contextMenu.Closed -= new ToolStripDropDownClosedEventHandler(contextMenu_Closed);
			contextMenu.Closed += new ToolStripDropDownClosedEventHandler(contextMenu_Closed);
		}

		/// <summary>
		/// Rebuilding replaces all texts with the current language; item visibility is set again on
		/// the next OpenContextMenu.
		/// </summary>
		public override void RefreshLanguage() => InitContextMenu();

		/// <summary>
		/// Repaints the canvas once the menu closes, so selection and state changes made from it
		/// become visible.
		/// </summary>
		private void contextMenu_Closed(object sender, EventArgs e) => ParentControl.Invalidate();

		private void itemOpenMic_Click(object sender, EventArgs e)
		{
			switchMic();
		}

		/// <summary>
		/// A mouse press on the unit toggles the mic the same way as the menu item does.
		/// </summary>
		internal void OnMouseDown(int x, int y)
		{
			switchMic();
			System.Diagnostics.Trace.WriteLine("down,id=" + MicID.ToString());
		}

		/// <summary>
		/// Sends the opposite of the current OpenMic state as a TurnID packet. OpenMic itself is
		/// not changed here.
		/// </summary>
		private void switchMic()
		{
			if (OpenMic)
			{
				// The packet is sent five times, 40 ms apart, blocking the calling thread for
				// about 200 ms.
				for (int index = 0; index < 5; ++index)
				{
					m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.TurnID(MicID, false));
					System.Threading.Thread.Sleep(40);
				}
			}
			else
			{
				for (int index = 0; index < 5; ++index)
				{
					m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.TurnID(MicID, true));
					System.Threading.Thread.Sleep(40);
				}
			}
		}

		/// <summary>
		/// Opens the non-modal role property window at the unit's canvas position, converted to
		/// screen coordinates when a parent control exists.
		/// </summary>
		private void itemPropety_Click(object sender, EventArgs e)
		{
			ObjectProperty objectProperty = new ObjectProperty(this, m_RootNodeSingle);
			Point point = new Point((int)Math.Round((double)X), (int)Math.Round((double)Y));
			if (ParentControl != null)
				point = ParentControl.PointToScreen(point);
			objectProperty.DesktopLocation = point;
			objectProperty.StartPosition = FormStartPosition.Manual;
			objectProperty.Show();
		}

		/// <summary>
		/// Shows the person information dialog modally for this unit.
		/// </summary>
		private void itemInfo_Click(object sender, EventArgs e) => new SenatorInfo(this).ShowDialog();

		/// <summary>
		/// Raises MicID by one for every selected rectangle, not only the one clicked, then
		/// repaints.
		/// </summary>
		private void itemAddID_Click(object sender, EventArgs e)
		{
			foreach (DrawObject drawObject in ParentControl.drawAreaDoc.GraphicsList.Selection)
			{
				if (drawObject is DrawRectangle)
					++drawObject.MicID;
			}
			ParentControl.Refresh();
		}

		/// <summary>
		/// Lowers MicID by one for every selected rectangle; values never go below 0, so a unit at
		/// 0 stays at 0.
		/// </summary>
		private void itemReduceID_Click(object sender, EventArgs e)
		{
			foreach (DrawObject drawObject in ParentControl.drawAreaDoc.GraphicsList.Selection)
			{
				DrawRectangle drawRectangle = drawObject as DrawRectangle;
				if (drawRectangle == null)
					continue;
				--drawRectangle.MicID;
				if (drawRectangle.MicID < 0)
					drawRectangle.MicID = 0;
			}
			ParentControl.Refresh();
		}

		/// <summary>
		/// Opens the ID sort window for the whole document, without waiting for it to close.
		/// </summary>
		private void itemSortID_Click(object sender, EventArgs e) => new SortIDWin(ParentControl.drawAreaDoc).Show();

		/// <summary>
		/// Opens the ID editor for this unit only, placed at its screen position.
		/// </summary>
		private void itemID_Click(object sender, EventArgs e)
		{
			ModifyID modifyId = new ModifyID(this);
			Point point = new Point((int)Math.Round((double)X), (int)Math.Round((double)Y));
			if (ParentControl != null)
				point = ParentControl.PointToScreen(point);
			modifyId.DesktopLocation = point;
			modifyId.StartPosition = FormStartPosition.Manual;
			modifyId.Show();
		}

		/// <summary>
		/// Opens the message dialog modally at the unit's screen position.
		/// </summary>
		private void itemSendMsg_Click(object sender, EventArgs e)
		{
			MsgDlg msgDlg = new MsgDlg(ParentControl);
			Point point = new Point((int)Math.Round((double)X), (int)Math.Round((double)Y));
			if (ParentControl != null)
				point = ParentControl.PointToScreen(point);
			msgDlg.DesktopLocation = point;
			msgDlg.StartPosition = FormStartPosition.Manual;
			msgDlg.ShowDialog();
		}

		/// <summary>
		/// Answers the tea call for every selected unit. It clears callwater, sets enforce so the
		/// next Draw picks a new image, and sends one ApplyWaterDealWith packet per unit.
		/// </summary>
		private void itemDeal_Click(object sender, EventArgs e)
		{
			string str = null;
			foreach (DrawObject drawObject in ParentControl.drawAreaDoc.GraphicsList.Selection)
			{
				DrawRectangle drawRectangle = drawObject as DrawRectangle;
				if (drawRectangle == null)
					continue;
				str = str + drawRectangle.MicID.ToString() + ";";
				drawRectangle.callwater = false;
				drawRectangle.enforce = true;
				m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.ApplyWaterDealWith(drawRectangle.MicID));
			}
			// The trailing separator is cut before the list is raised, so IDs 3 and 7 give "3;7;"
			// and then "3;7".
			string IDs = str.Remove(str.Length - 1);
			ParentControl.Owner.Model_mynode.m_MyEvent.OnGetSelectID(IDs);
			ParentControl.Refresh();
		}

		/// <summary>
		/// Requires a live connection. It first refreshes the selected units from the person table,
		/// then opens the send dialog with the host IP, this unit and the full graphics list.
		/// </summary>
		private void itemUpdate_Click(object sender, EventArgs e)
		{
			if (!m_RootNodeSingle.CurMeet.ExistConnecton())
			{
				MessageBox.Show(Code.LanguageHelper.get("draw_rect_host_not_connect"), "Stop", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				updataclass_Click(sender, e);
				SendMessage sendMessage = new SendMessage(m_RootNodeSingle.CurMeet.Comargs.HostIp, this, ParentControl.drawAreaDoc.GraphicsList);
				Point point = new Point((int)Math.Round((double)X), (int)Math.Round((double)Y));
				if (ParentControl != null)
					point = ParentControl.PointToScreen(point);
				sendMessage.DesktopLocation = point;
				sendMessage.StartPosition = FormStartPosition.Manual;
				sendMessage.ShowDialog();
			}
		}

		/// <summary>
		/// Bulk desk card update: loads name, job and sex of the selected units from the person
		/// table into the active form, then sends a name-and-office packet for each selected unit
		/// that has a name or position.
		/// </summary>
		private void itemSelectUpdate_Click(object sender, EventArgs e)
		{
			if (!m_RootNodeSingle.CurMeet.ExistConnecton())
			{
				MessageBox.Show(Code.LanguageHelper.get("draw_button_disconnect"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				string selectedIds = string.Empty;
				// Walks the whole graphics list and keeps the selected rectangles, joining their
				// IDs with commas.
				for (int index = 0; index < ParentControl.drawAreaDoc.GraphicsList.Count; ++index)
				{
					if (ParentControl.drawAreaDoc.GraphicsList[index] is DrawRectangle)
					{
						DrawRectangle drawRectangle = (DrawRectangle)ParentControl.drawAreaDoc.GraphicsList[index];
						if (drawRectangle.Selected)
							selectedIds = selectedIds + drawRectangle.MicID.ToString() + ",";
					}
				}
				// With no selected units, the database lookup is skipped, but the send loop below
				// still runs and reports zero.
				if (selectedIds != string.Empty)
				{
					string IDs = selectedIds.Remove(selectedIds.Length - 1, 1);
					DataTable dataTable = m_RootNodeSingle.CurMeet.Sqlite.GetDataTable("select id,name,job,sex from TB_PERSON_INFO where id in (" + IDs + ")");
					if (m_RootNodeSingle.MainFrm.ActiveMdiChild != null)
					{
						BDigForm activeMdiChild = m_RootNodeSingle.MainFrm.ActiveMdiChild as BDigForm;
						// Each returned row is pushed to the active child form by ID, replacing
						// that seat's displayed name, job and sex.
						for (int index = 0; index < dataTable.Rows.Count; ++index)
							activeMdiChild.OnUpdateRectangle(int.Parse(dataTable.Rows[index]["id"].ToString()), dataTable.Rows[index]["name"].ToString(), dataTable.Rows[index]["job"].ToString(), dataTable.Rows[index]["sex"].ToString());
					}
				}
				try
				{
					int sentCount = 0;
					for (int index = 0; index < ParentControl.drawAreaDoc.GraphicsList.Count; ++index)
					{
						if (ParentControl.drawAreaDoc.GraphicsList[index] is DrawRectangle && ParentControl.drawAreaDoc.GraphicsList[index].Selected)
						{
							DrawRectangle drawRectangle = (DrawRectangle)ParentControl.drawAreaDoc.GraphicsList[index];
							// Units without both name and position are skipped and not counted.
							if (!string.IsNullOrEmpty(drawRectangle.personName) || !string.IsNullOrEmpty(drawRectangle.position))
							{
								string str1 = ConverHex.ConverToHex(4, drawRectangle.MicID);
								string str2;
								// A missing name or position is sent as a fixed run of zero
								// digits, while the other field is GBK-encoded.
								if (string.IsNullOrEmpty(drawRectangle.personName))
									str2 = "00000000000000000000000000000000";
								else
									str2 = ConverHex.ConverToGBK(drawRectangle.personName);
								string str3;
								if (string.IsNullOrEmpty(drawRectangle.position))
									str3 = "00000000000000000000000000000000";
								else
									str3 = ConverHex.ConverToGBK(drawRectangle.position);
								m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.UpdateNameOffice(str1, str2, str3));
								// A 3 ms pause separates consecutive packets.
								System.Threading.Thread.Sleep(3);
								++sentCount;
							}
						}
					}
					// The box reports how many packets were sent, not how many devices confirmed.
					MessageBox.Show("更新完毕，成功更新单元数：" + sentCount.ToString() + "个", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				catch (System.Exception ex)
				{
					MessageBox.Show(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Opens the row dialog preset with this unit's row; on OK the chosen row is applied to
		/// every selected rectangle.
		/// </summary>
		private void itemSetRow_Click(object sender, EventArgs e)
		{
			SetSeat setSeat = new SetSeat("Row", row);
			if (setSeat.ShowDialog() == DialogResult.OK)
			{
				foreach (DrawObject drawObject in ParentControl.drawAreaDoc.GraphicsList.Selection)
					if (drawObject is DrawRectangle)
						((DrawRectangle)drawObject).row = setSeat.Row;
			}
			// The canvas is repainted whether the dialog was confirmed or cancelled.
			ParentControl.Refresh();
		}

		/// <summary>
		/// Same flow as the row item, applied to the seat number.
		/// </summary>
		private void itemSetNumber_Click(object sender, EventArgs e)
		{
			SetSeat setSeat = new SetSeat("Number", number);
			if (setSeat.ShowDialog() == DialogResult.OK)
			{
				foreach (DrawObject drawObject in ParentControl.drawAreaDoc.GraphicsList.Selection)
					if (drawObject is DrawRectangle)
						((DrawRectangle)drawObject).number = setSeat.Number;
			}
			ParentControl.Refresh();
		}

		private void itemPeoplePic_Click(object sender, EventArgs e) => m_RootNodeSingle.CurMeet.Sqlite.GetTableTB_PERSON_INFO("(id =" + MicID.ToString() + ")");

		/// <summary>
		/// Loads this unit's person record and raises OnChangeInfo with its introduction text; with
		/// no matching row nothing happens.
		/// </summary>
		public void itemPeopleInfo_Click(object sender, EventArgs e)
		{
			DataTable personInfo = m_RootNodeSingle.CurMeet.Sqlite.GetTableTB_PERSON_INFO("(id =" + MicID.ToString() + ")");
			if (personInfo.Rows.Count <= 0)
				return;
			string introduction = personInfo.Rows[0]["introduction"].ToString();
			ParentControl.Owner.Model_mynode.m_MyEvent.OnChangeInfo(introduction, MicID);
		}

		/// <summary>
		/// Reloads name, job and sex for the selected rectangles from the person table and hands
		/// each row to the active child form.
		/// </summary>
		private void updataclass_Click(object sender, EventArgs e)
		{
			string str = string.Empty;
			DrawRectangle drawRectangle = null;
			foreach (DrawObject drawObject in ParentControl.drawAreaDoc.GraphicsList.GetSelectedList())
			{
				if (drawObject is DrawRectangle)
				{
					drawRectangle = (DrawRectangle)drawObject;
					str = str + drawRectangle.MicID.ToString() + ",";
				}
			}
			// Removes the trailing comma, so IDs 4 and 9 become "4,9" for the IN list.
			string IDs = str.Remove(str.Length - 1, 1);
			if (!(IDs != string.Empty))
				return;
			DataTable dataTable = m_RootNodeSingle.CurMeet.Sqlite.GetDataTable("select id,name,job,sex from TB_PERSON_INFO where id in (" + IDs + ")");
			// Without an active child form, the loaded rows are not applied.
			if (m_RootNodeSingle.MainFrm.ActiveMdiChild == null)
				return;
			BDigForm activeMdiChild = m_RootNodeSingle.MainFrm.ActiveMdiChild as BDigForm;
			for (int index = 0; index < dataTable.Rows.Count; ++index)
				activeMdiChild.OnUpdateRectangle(int.Parse(dataTable.Rows[index]["id"].ToString()), dataTable.Rows[index]["name"].ToString(), dataTable.Rows[index]["job"].ToString(), dataTable.Rows[index]["sex"].ToString());
		}

		/// <summary>
		/// Shows the menu at pos after setting the mic item's check and text and then applying
		/// visibility by selection, call state, login type and roles.
		/// </summary>
		public override void OpenContextMenu(bool isMultiSelect, int permission, Point pos)
		{
			// The menu is built lazily on first open.
			if (contextMenu.Items.Count == 0)
				InitContextMenu();
			((ToolStripMenuItem)contextMenu.Items[0]).Checked = OpenMic;
			// The first item reads "close mic" while the mic is open and "open mic" otherwise.
			if (OpenMic)
				contextMenu.Items[0].Text = Code.LanguageHelper.get("draw_rect_right_menu_close_mic");
			else
				contextMenu.Items[0].Text = Code.LanguageHelper.get("draw_rect_right_menu_open_mic");
			// Multi-select shows the batch desk card update (13) and hides the single one (12).
			if (isMultiSelect)
			{
				contextMenu.Items[12].Visible = false;
				contextMenu.Items[13].Visible = true;
			}
			else
			{
				contextMenu.Items[13].Visible = false;
				contextMenu.Items[12].Visible = true;
			}
			// The tea item is usable only while this unit has a pending call.
			contextMenu.Items[11].Enabled = callwater;
			// Command-user logins get a reduced menu. In every branch, items 2, 3, 10, 12 and 13
			// end up hidden.
			if (permission == (int)ELoginType.COMMAND_USER_LOGIN)
			{
				// Without base management, the current meeting role decides whether more than the
				// tea item can appear.
				if (!SelfRole.HasRole(MenuRole.Menu_Manage_Base))
				{
					// Without either management role, only the tea item can show, and only with
					// the real-time control role.
					if (!SelfRole.HasRole(MenuRole.Meeting_Manage_Current))
					{
						contextMenu.Items[0].Visible = false;
						contextMenu.Items[1].Visible = false;
						contextMenu.Items[2].Visible = false;
						contextMenu.Items[3].Visible = false;
						contextMenu.Items[4].Visible = false;
						contextMenu.Items[5].Visible = false;
						contextMenu.Items[6].Visible = false;
						contextMenu.Items[7].Visible = false;
						contextMenu.Items[8].Visible = false;
						contextMenu.Items[9].Visible = false;
						contextMenu.Items[10].Visible = false;
						contextMenu.Items[11].Visible = SelfRole.HasRole(MenuRole.Meeting_Real_Control);
						contextMenu.Items[12].Visible = false;
						contextMenu.Items[13].Visible = false;
						contextMenu.Items[14].Visible = false;
						contextMenu.Items[15].Visible = false;
						contextMenu.Items[16].Visible = false;
					}
					else
					{
						// With current meeting management only, the mic toggle, its separator and
						// info show; the separator at 9 and the tea item follow real-time control.
						contextMenu.Items[0].Visible = SelfRole.HasRole(MenuRole.Meeting_Manage_Current);
						contextMenu.Items[1].Visible = SelfRole.HasRole(MenuRole.Meeting_Manage_Current);
						contextMenu.Items[2].Visible = false;
						contextMenu.Items[3].Visible = false;
						contextMenu.Items[4].Visible = false;
						contextMenu.Items[5].Visible = false;
						contextMenu.Items[6].Visible = false;
						contextMenu.Items[7].Visible = false;
						contextMenu.Items[8].Visible = SelfRole.HasRole(MenuRole.Meeting_Manage_Current);
						contextMenu.Items[9].Visible = SelfRole.HasRole(MenuRole.Meeting_Real_Control);
						contextMenu.Items[10].Visible = false;
						contextMenu.Items[11].Visible = SelfRole.HasRole(MenuRole.Meeting_Real_Control);
						contextMenu.Items[12].Visible = false;
						contextMenu.Items[13].Visible = false;
						contextMenu.Items[14].Visible = false;
						contextMenu.Items[15].Visible = false;
						contextMenu.Items[16].Visible = false;
					}
				}
				else
				{
					// With base management, info and the first separator always show, and the mic
					// toggle depends on current meeting management.
					contextMenu.Items[0].Visible = SelfRole.HasRole(MenuRole.Meeting_Manage_Current);
					contextMenu.Items[1].Visible = true;
					contextMenu.Items[2].Visible = false;
					contextMenu.Items[3].Visible = false;
					contextMenu.Items[4].Visible = false;
					contextMenu.Items[5].Visible = false;
					contextMenu.Items[6].Visible = false;
					contextMenu.Items[7].Visible = false;
					contextMenu.Items[8].Visible = true;
					contextMenu.Items[9].Visible = SelfRole.HasRole(MenuRole.Meeting_Real_Control);
					contextMenu.Items[10].Visible = false;
					contextMenu.Items[11].Visible = SelfRole.HasRole(MenuRole.Meeting_Real_Control);
					contextMenu.Items[12].Visible = false;
					contextMenu.Items[13].Visible = false;
					contextMenu.Items[14].Visible = false;
					contextMenu.Items[15].Visible = false;
					contextMenu.Items[16].Visible = false;
				}
				contextMenu.Show(pos);
			}
			else
			{
				// Other login types: the same role checks, but the ID sort and edit items become
				// available.
				if (!SelfRole.HasRole(MenuRole.Menu_Manage_Base))
				{
					// Without either management role, only the tea item can show, gated by
					// real-time control.
					if (!SelfRole.HasRole(MenuRole.Meeting_Manage_Current))
					{
						contextMenu.Items[0].Visible = false;
						contextMenu.Items[1].Visible = false;
						contextMenu.Items[2].Visible = false;
						contextMenu.Items[3].Visible = false;
						contextMenu.Items[4].Visible = false;
						contextMenu.Items[5].Visible = false;
						contextMenu.Items[6].Visible = false;
						contextMenu.Items[7].Visible = false;
						contextMenu.Items[8].Visible = false;
						contextMenu.Items[9].Visible = false;
						contextMenu.Items[10].Visible = false;
						contextMenu.Items[11].Visible = SelfRole.HasRole(MenuRole.Meeting_Real_Control);
						contextMenu.Items[12].Visible = false;
						contextMenu.Items[13].Visible = false;
						contextMenu.Items[14].Visible = false;
						contextMenu.Items[15].Visible = false;
						contextMenu.Items[16].Visible = false;
					}
					else
					{
						// With current meeting management, sort, edit and the row and number items
						// also show, alongside mic, info and the separators.
						contextMenu.Items[0].Visible = true;
						contextMenu.Items[1].Visible = true;
						contextMenu.Items[2].Visible = false;
						contextMenu.Items[3].Visible = false;
						contextMenu.Items[4].Visible = true;
						contextMenu.Items[5].Visible = true;
						contextMenu.Items[6].Visible = true;
						contextMenu.Items[7].Visible = false;
						contextMenu.Items[8].Visible = true;
						contextMenu.Items[9].Visible = SelfRole.HasRole(MenuRole.Meeting_Real_Control);
						contextMenu.Items[10].Visible = false;
						contextMenu.Items[11].Visible = SelfRole.HasRole(MenuRole.Meeting_Real_Control);
						contextMenu.Items[12].Visible = false;
						contextMenu.Items[13].Visible = false;
						contextMenu.Items[14].Visible = true;
						contextMenu.Items[15].Visible = true;
						contextMenu.Items[16].Visible = true;
					}
				}
				else
				{
					// With base management, the role item (7) is shown as well; items 14 to 16 are
					// not set in this branch.
					contextMenu.Items[0].Visible = SelfRole.HasRole(MenuRole.Meeting_Manage_Current);
					contextMenu.Items[1].Visible = true;
					contextMenu.Items[2].Visible = false;
					contextMenu.Items[3].Visible = false;
					contextMenu.Items[4].Visible = true;
					contextMenu.Items[5].Visible = true;
					contextMenu.Items[6].Visible = true;
					contextMenu.Items[7].Visible = true;
					contextMenu.Items[8].Visible = true;
					contextMenu.Items[9].Visible = SelfRole.HasRole(MenuRole.Meeting_Real_Control);
					contextMenu.Items[10].Visible = false;
					contextMenu.Items[11].Visible = SelfRole.HasRole(MenuRole.Meeting_Real_Control);
					contextMenu.Items[12].Visible = false;
					contextMenu.Items[13].Visible = false;
				}
				contextMenu.Show(pos);
			}
		}

		/// <summary>
		/// Double-click opens the person information dialog only for users with current meeting
		/// management.
		/// </summary>
		public override void OnDoubleClick()
		{
			if (!SelfRole.HasRole(MenuRole.Meeting_Manage_Current))
				return;
			new SenatorInfo(this).ShowDialog();
		}

		/// <summary>
		/// Copies geometry, parent, selection, ID, page, image, name, position, display and
		/// permission flags, seat and caption, then passes the copy to FillDrawObjectFields for the
		/// shared fields.
		/// </summary>
		public override DrawObject Clone()
		{
			DrawRectangle drawRectangle = new DrawRectangle();
			drawRectangle.Rectangle = Rectangle;
			drawRectangle.ParentControl = ParentControl;
			drawRectangle.Selected = Selected;
			drawRectangle.MicID = MicID;
			drawRectangle.pageid = pageid;
			// The Metafile is assigned by reference, so the copy and the source draw the same
			// image object.
			drawRectangle.image = image;
			drawRectangle.personName = personName;
			drawRectangle.position = position;
			drawRectangle.showName = showName;
			drawRectangle.showPosition = showPosition;
			drawRectangle.canCheck = canCheck;
			drawRectangle.canTalk = canTalk;
			drawRectangle.canVote = canVote;
			drawRectangle.canWater = canWater;
			drawRectangle.canLaunchCheck = canLaunchCheck;
			drawRectangle.canLaunchVote = canLaunchVote;
			drawRectangle.meetname = meetname;
			drawRectangle.row = row;
			drawRectangle.number = number;
			drawRectangle.isShowText = isShowText;
			drawRectangle.showText = showText;
			drawRectangle.applyListWid = applyListWid;
			drawRectangle.prejectivepot = prejectivepot;
			FillDrawObjectFields(drawRectangle);
			return drawRectangle;
		}

		/// <summary>
		/// Paints in order: ID text, optional signal and battery indicators, the state image, then
		/// the caption. All sizes scale with ScaleVal.
		/// </summary>
		public override void Draw(Graphics g)
		{
			// Base font size is 10 points times ScaleVal, so at ScaleVal 1.5 the ID text uses 15
			// points.
			float num1 = 10f * ScaleVal;
			Pen pen1 = new Pen(Color, PenWidth);
			SolidBrush solidBrush = new SolidBrush(Color.Black);
			Font font = new Font("Arial", num1, FontStyle.Regular);
			SizeF sizeF1 = g.MeasureString(MicID.ToString(), font);
			// The ID is drawn just above the unit's top-left corner, one text height up.
			g.DrawString(MicID.ToString(), font, solidBrush, new PointF(Rectangle.X, Rectangle.Y - sizeF1.Height));
			if (isShowNetStatus)
			{
				Pen pen2 = new Pen(solidBrush);
				SolidBrush solidBrush1 = new SolidBrush(Color.Red);
				SolidBrush solidBrush2 = new SolidBrush(Color.Yellow);
				SolidBrush solidBrush3 = new SolidBrush(Color.White);
				// At ScaleVal 1: bars are 6.5 wide and 5, 10, 15 and 20 high, starting at x
				// offsets 0, 9.5, 19 and 28.5, with all bottoms on the top of the ID text.
				float num2 = 20f * ScaleVal;
				float num3 = 65f * ScaleVal;
				float num4 = Rectangle.X;
				float num5 = Rectangle.Y - sizeF1.Height;
				float num6 = num2 / 4f;
				float num7 = num3 / 2f / 5f;
				RectangleF rect1 = new RectangleF(num4, num5 - num6, num7, num6 * 1f);
				RectangleF rect2 = new RectangleF(num4 + num7 + 3f * ScaleVal * 1f, num5 - num6 * 2f, num7, num6 * 2f);
				RectangleF rect3 = new RectangleF(num4 + num7 * 2f + 3f * ScaleVal * 2f, num5 - num6 * 3f, num7, num6 * 3f);
				RectangleF rect4 = new RectangleF(num4 + num7 * 3f + 3f * ScaleVal * 3f, num5 - num6 * 4f, num7, num6 * 4f);
				// The battery box starts 41 units right of the bars at ScaleVal 1, is as wide as
				// the text "100%" and 16 high. A nub 12 high and 5% of the percent text's width
				// sits on its right.
				float val2 = num2 * 0.8f;
				string s2 = this.batchPrecent.ToString() + "%";
				SizeF sizeF2 = g.MeasureString(s2, font);
				float num8 = num2 * 0.6f;
				RectangleF rect5 = new RectangleF(num4 + num7 * 4f + 3f * ScaleVal * 5f, num5 - val2 - num2 * 0.1f, g.MeasureString("100%", font).Width, val2);
				RectangleF rect6 = new RectangleF(rect5.X + rect5.Width, num5 - num8 - num2 * 0.2f, sizeF2.Width * 0.05f, num8);
				switch (this.xinhao)
				{
					// Zero signal draws two red crosses side by side instead of bars.
					case 0:
						string s3 = "×";
						SizeF sizeF3 = g.MeasureString(s3, font);
						g.DrawString(s3, font, solidBrush1, new PointF(num4, num5 - sizeF3.Height));
						g.DrawString(s3, font, solidBrush1, new PointF(num4 + (sizeF3.Width + 3f * ScaleVal) * 1f, num5 - sizeF3.Height));
						if (isSetXinhaoFrist)
						{
							isSetXinhaoFrist = false;
							break;
						}
						break;
					// Levels 1 to 4 fill that many bars from the left in black and outline the
					// rest.
					case 1:
						g.FillRectangles(solidBrush, new RectangleF[1]
						{
				rect1
						});
						g.DrawRectangles(pen2, new RectangleF[3]
						{
				rect2,
				rect3,
				rect4
						});
						if (isSetXinhaoFrist)
						{
							isSetXinhaoFrist = false;
							break;
						}
						break;
					case 2:
						g.FillRectangles(solidBrush, new RectangleF[2]
						{
				rect1,
				rect2
						});
						g.DrawRectangles(pen2, new RectangleF[2]
						{
				rect3,
				rect4
						});
						if (isSetXinhaoFrist)
						{
							isSetXinhaoFrist = false;
							break;
						}
						break;
					case 3:
						g.FillRectangles(solidBrush, new RectangleF[3]
						{
				rect1,
				rect2,
				rect3
						});
						g.DrawRectangles(pen2, new RectangleF[1]
						{
				rect4
						});
						if (isSetXinhaoFrist)
						{
							isSetXinhaoFrist = false;
							break;
						}
						break;
					case 4:
						g.FillRectangles(solidBrush, new RectangleF[4]
						{
				rect1,
				rect2,
				rect3,
				rect4
						});
						if (isSetXinhaoFrist)
						{
							isSetXinhaoFrist = false;
							break;
						}
						break;
				}
				// Fill colour by level: 21 to 50 yellow, 1 to 20 red, 51 to 100 white; 0 or over
				// 100 draws no box.
				if ((double)this.batchPrecent > 20.0 && this.batchPrecent <= 50)
				{
					g.DrawRectangles(pen2, new RectangleF[1]
					{
			rect5
					});
					g.FillRectangles(solidBrush2, new RectangleF[1]
					{
			rect5
					});
					if (isSetBatchFirst)
						isSetBatchFirst = false;
				}
				else if ((double)this.batchPrecent <= 20.0 && (double)this.batchPrecent > 0.0)
				{
					g.DrawRectangles(pen2, new RectangleF[1]
					{
			rect5
					});
					g.FillRectangles(solidBrush1, new RectangleF[1]
					{
			rect5
					});
					if (isSetBatchFirst)
						isSetBatchFirst = false;
				}
				else if ((double)this.batchPrecent > 50.0 && this.batchPrecent <= 100)
				{
					g.DrawRectangles(pen2, new RectangleF[1]
					{
			rect5
					});
					g.FillRectangles(solidBrush3, new RectangleF[1]
					{
			rect5
					});
					if (isSetBatchFirst)
						isSetBatchFirst = false;
				}
				// The nub and the centred percent text are drawn only for levels 1 to 100.
				if ((double)this.batchPrecent > 0.0 && this.batchPrecent <= 100)
				{
					g.FillRectangles(solidBrush, new RectangleF[1]
					{
			rect6
					});
					// Offsets centre the percent text inside the battery box.
					float x = (rect5.Width - sizeF2.Width) / 2f;
					float num9 = (rect5.Height - sizeF2.Height) / 2f;
					float num10 = rect5.X + x;
					float num11 = rect5.Y + num9;
					g.DrawString(s2, font, solidBrush, new PointF(num10, num11));
				}
				pen2.Dispose();
				solidBrush1.Dispose();
				solidBrush2.Dispose();
				solidBrush3.Dispose();
			}
			if (showName)
			{
				string str = personName;
				if (!string.IsNullOrEmpty(sex) && Code.LanguageHelper.LANG == "fr-FR")
					str = sex + " " + str;
				SizeF sizeF2 = g.MeasureString(str, font);
			}
			if (showPosition)
			{
				SizeF sizeF2 = g.MeasureString(position, font);
			}
			// The image is recomputed only on draws after enforce was set, and never for forbidden
			// units.
			if (enforce && !forbidden)
				Judgeimage();
			// Forbidden overrides whatever image Judgeimage chose.
			if (forbidden)
				image = ImagePath.stopmicImagePath;
			g.DrawImage(image, DrawRectangleBase.GetNormalizedRectangle(Rectangle));
			// The caption is translated through getShowText and centred on the unit in forceColor
			// at 9 points times ScaleVal.
			if (isShowText)
			{
				string text = getShowText(showText);
				Font font1 = new Font(FontFamily.GenericSansSerif, 9f * ScaleVal, FontStyle.Regular);
				SizeF sizeF2 = g.MeasureString(text, font1);
				if (text.Length > 0)
					g.DrawString(text, font1, forceColor, Rectangle.X + (Rectangle.Width - sizeF2.Width) / 2f, Rectangle.Y + (Rectangle.Height - sizeF2.Height) / 2f);
			}
			// Clearing enforce means later repaints reuse the chosen image until some caller sets
			// it again.
			enforce = false;
			pen1.Dispose();
			solidBrush.Dispose();
		}

		/// <summary>
		/// Maps the fixed status literals that Judgeimage stores as captions, and the three voting
		/// mode names, to localized text; any other text is returned unchanged.
		/// </summary>
		public string getShowText(string text)
		{
			switch (text)
			{
				case "未投票":
					return Code.LanguageHelper.get("draw_rect_never_vote");
				case "未选举":
					return Code.LanguageHelper.get("draw_rect_never_xj");
				case "未评级":
					return Code.LanguageHelper.get("draw_rect_never_pj");
				case "赞成":
					return Code.LanguageHelper.get("draw_rect_vote_zc");
				case "反对":
					return Code.LanguageHelper.get("draw_rect_vote_fd");
				case "弃权":
					return Code.LanguageHelper.get("draw_rect_vote_qq");
				case "第一人选":
					return Code.LanguageHelper.get("draw_rect_xj_one");
				case "第二人选":
					return Code.LanguageHelper.get("draw_rect_xj_two");
				case "第三人选":
					return Code.LanguageHelper.get("draw_rect_xj_three");
				case "第四人选":
					return Code.LanguageHelper.get("draw_rect_xj_four");
				case "第五人选":
					return Code.LanguageHelper.get("draw_rect_xj_five");
				case "第一级":
					return Code.LanguageHelper.get("draw_rect_pj_one");
				case "第二级":
					return Code.LanguageHelper.get("draw_rect_pj_two");
				case "第三级":
					return Code.LanguageHelper.get("draw_rect_pj_three");
				case "第四级":
					return Code.LanguageHelper.get("draw_rect_pj_four");
				case "第五级":
					return Code.LanguageHelper.get("draw_rect_pj_five");
				case "投票":
					return Code.LanguageHelper.get("draw_rect_s_vote");
				case "选举":
					return Code.LanguageHelper.get("draw_rect_s_xj");
				case "评级":
					return Code.LanguageHelper.get("draw_rect_s_pj");
				default:
					return text;
			}
		}

		/// <summary>
		/// Chooses image, caption and status fields from the canvas's current mode string and this
		/// unit's flags. Each mode group is numbered 1 to 6; an unknown mode leaves the image as it
		/// was, with the caption cleared.
		/// </summary>
		private void Judgeimage()
		{
			int num = 0;
			// Read from the owner's model: when false, voting is anonymous and shows only the
			// mode, not each unit's choice.
			bool isSignVote = ParentControl.Owner.Model_mynode.IsSignVote;
			// The three voting modes (the ones using the elect, Grade and Vote images) all share
			// group 3.
			switch (ParentControl.CurVoteMode)
			{
				case "会议":
					num = 1;
					break;
				case "签到":
					num = 2;
					break;
				case "投票":
					num = 3;
					break;
				case "选举":
					num = 3;
					break;
				case "评级":
					num = 3;
					break;
				case "在线":
					num = 4;
					break;
				case "故障":
					num = 5;
					break;
				case "ICSign":
					num = 6;
					break;
			}
			// Each pass starts with the breakdown marker and the caption cleared, so only the
			// branch taken below sets them again.
			if (isDrawbreakdownimage)
				isDrawbreakdownimage = false;
			setShowText(string.Empty, false, 0, false);
			switch (num)
			{
				// Meeting mode. Open mic is checked first, so an open mic shows the talk image
				// even while waiting; water variants are used when a call is pending.
				case 1:
					if (OpenMic && !callwater)
					{
						image = !Ischairman ? ImagePath.talkImagePath : ImagePath.Chairman_talkImage;
						return;
					}
					else if (OpenMic && callwater)
					{
						image = !Ischairman ? ImagePath.talkImagePath_C : ImagePath.Chairman_talkWaterImage;
						return;
					}
					else if (!OpenMic && !callwater && !IsWatiOpenMic)
					{
						// Idle units: chairmen always get their default image; others show online
						// for isbreakdown false, breakdown for true, and the plain mic image when
						// unknown.
						if (Ischairman)
						{
							image = ImagePath.Chairman_DefaultImage;
							return;
						}
						else if (isbreakdown == false)
						{
							image = ImagePath.onlineMicImagePath;
							return;
						}
						else
						{
							image = isbreakdown == true ? ImagePath.breakdownImagePath : ImagePath.micImagePath;
							return;
						}
					}
					else if (IsWatiOpenMic && !callwater)
					{
						image = !Ischairman ? ImagePath.waittalkImagePath : ImagePath.Chairman_WaittalkImage;
						return;
					}
					else if (IsWatiOpenMic && callwater)
					{
						image = !Ischairman ? ImagePath.waittalkImagePath_C : ImagePath.Chairman_WaittalkWaterImage;
						return;
					}
					else if (!OpenMic && !IsWatiOpenMic && callwater)
					{
						image = !Ischairman ? ImagePath.waterImagePath : ImagePath.Chairman_DefaultWaterImage;
						return;
					}
					else
						break;
				// Sign-in mode: the branches cover every mix of signed, call, open mic and
				// waiting. An open mic takes precedence over waiting.
				case 2:
					if (IsSign && !callwater && !OpenMic && !IsWatiOpenMic)
					{
						image = !Ischairman ? ImagePath.signImagePath : ImagePath.Chairman_signImage;
						return;
					}
					else if (!IsSign && !callwater && !OpenMic && !IsWatiOpenMic)
					{
						image = !Ischairman ? ImagePath.nosignImagePath : ImagePath.Chairman_NosignImage;
						return;
					}
					else if (IsSign && callwater && !OpenMic && !IsWatiOpenMic)
					{
						image = !Ischairman ? ImagePath.signImagePath_C : ImagePath.Chairman_signImageWater;
						return;
					}
					else if (IsSign && !callwater && OpenMic)
					{
						image = !Ischairman ? ImagePath.signImagePath_F : ImagePath.Chairman_signImageTall;
						return;
					}
					else if (!IsSign && !callwater && OpenMic)
					{
						image = !Ischairman ? ImagePath.nosignImagePath_F : ImagePath.Chairman_NosignImageTall;
						return;
					}
					else if (!IsSign && callwater && !OpenMic && !IsWatiOpenMic)
					{
						image = !Ischairman ? ImagePath.nosignImagePath_C : ImagePath.Chairman_NosignImageWater;
						return;
					}
					else if (IsSign && callwater && OpenMic)
					{
						image = !Ischairman ? ImagePath.signImagePath_FC : ImagePath.Chairman_signImageTallWater;
						return;
					}
					else if (!IsSign && callwater && OpenMic)
					{
						image = !Ischairman ? ImagePath.nosignImagePath_FC : ImagePath.Chairman_NosignImageTallWater;
						return;
					}
					else if (!IsSign && callwater && IsWatiOpenMic)
					{
						image = !Ischairman ? ImagePath.nosignImagePath_DC : ImagePath.Chairman_NosignImageWaitTallWater;
						return;
					}
					else if (IsSign && callwater && IsWatiOpenMic)
					{
						image = !Ischairman ? ImagePath.signImagePath_DC : ImagePath.Chairman_signImageWaitTallWater;
						return;
					}
					else if (IsSign && !callwater && IsWatiOpenMic)
					{
						image = !Ischairman ? ImagePath.signImagePath_D : ImagePath.Chairman_signImageWaitTall;
						return;
					}
					else if (!IsSign && !callwater && IsWatiOpenMic)
					{
						image = !Ischairman ? ImagePath.nosignImagePath_D : ImagePath.Chairman_NosignImageWaitTall;
						return;
					}
					else
						break;
				// Voting modes. The waiting state is not considered here, only the open mic and
				// the pending call.
				case 3:
					if (!isSignVote)
					{
						// Anonymous voting: the caption is the mode name, and the image marks the
						// mode with mic and call variants.
						if (!OpenMic && !callwater)
						{
							setShowText(ParentControl.CurVoteMode, false, 1, true);
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									image = Ischairman ? ImagePath.Chairman_incognitoelect : ImagePath.Common_incognitoelect;
									break;
								case "评级":
									image = Ischairman ? ImagePath.Chairman_incognitoGrade : ImagePath.Common_incognitoGrade;
									break;
								case "投票":
									image = Ischairman ? ImagePath.Chairman_incognitoVote : ImagePath.Common_incognitoVote;
									break;
							}
						}
						if (OpenMic && !callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText(ParentControl.CurVoteMode, false, 1, true);
									image = Ischairman ? ImagePath.Chairman_incognitoelect_F : ImagePath.Common_incognitoelect_F;
									break;
								case "评级":
									setShowText(ParentControl.CurVoteMode, false, 1, true);
									image = Ischairman ? ImagePath.Chairman_incognitoGrade_F : ImagePath.Common_incognitoGrade_F;
									break;
								case "投票":
									setShowText(ParentControl.CurVoteMode, false, 1, true);
									image = Ischairman ? ImagePath.Chairman_incognitoVote_F : ImagePath.Common_incognitoVote_F;
									break;
							}
						}
						if (OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText(ParentControl.CurVoteMode, false, 1, true);
									image = Ischairman ? ImagePath.Chairman_incognitoelect_FC : ImagePath.Common_incognitoelect_FC;
									break;
								case "评级":
									setShowText(ParentControl.CurVoteMode, false, 1, true);
									image = Ischairman ? ImagePath.Chairman_incognitoGrade_FC : ImagePath.Common_incognitoGrade_FC;
									break;
								case "投票":
									setShowText(ParentControl.CurVoteMode, false, 1, true);
									image = Ischairman ? ImagePath.Chairman_incognitoVote_FC : ImagePath.Common_incognitoVote_FC;
									break;
							}
						}
						if (!OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText(ParentControl.CurVoteMode, false, 1, true);
									image = Ischairman ? ImagePath.Chairman_incognitoelect_C : ImagePath.Common_incognitoelect_C;
									break;
								case "评级":
									setShowText(ParentControl.CurVoteMode, false, 1, true);
									image = Ischairman ? ImagePath.Chairman_incognitoGrade_C : ImagePath.Common_incognitoGrade_C;
									break;
								case "投票":
									setShowText(ParentControl.CurVoteMode, false, 1, true);
									image = Ischairman ? ImagePath.Chairman_incognitoVote_C : ImagePath.Common_incognitoVote_C;
									break;
							}
						}
					}
					else
					{
						// Signed voting: the caption and image show each unit's ticket. In vote
						// mode only tickets "no" to "3" have images; "4" and "5" are handled only
						// for election and grading.
						if (ticket == "no" && !OpenMic && !callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("未选举", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_nopersonImage : ImagePath.nopersonImagePath;
									break;
								case "评级":
									setShowText("未评级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_NogradeImage : ImagePath.nogradeImagePath;
									break;
								case "投票":
									setShowText("未投票", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_novoteImage : ImagePath.novoteImagePath;
									break;
							}
						}
						else if (ticket == "1" && !OpenMic && !callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第一人选", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_personImage1 : ImagePath.personImage1Path;
									break;
								case "评级":
									setShowText("第一级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeImage1 : ImagePath.gradeImage1Path;
									break;
								case "投票":
									setShowText("赞成", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_agreedImage : ImagePath.agreedImagePath;
									break;
							}
						}
						else if (ticket == "2" && !OpenMic && !callwater)
						{
							// This caption is replaced by the switch below for the three known
							// modes; it remains only for other mode strings.
							setShowText(ParentControl.CurVoteMode, true, 2, true);
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第二人选", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_personImage2 : ImagePath.personImage2Path;
									break;
								case "评级":
									setShowText("第二级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeImage2 : ImagePath.gradeImage2Path;
									break;
								case "投票":
									setShowText("弃权", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_waiverImage : ImagePath.opposeImagePath;
									break;
							}
						}
						else if (ticket == "3" && !OpenMic && !callwater)
						{
							setShowText(ParentControl.CurVoteMode, true, 2, true);
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第三人选", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_personImage3 : ImagePath.personImage3Path;
									break;
								case "评级":
									setShowText("第三级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeImage3 : ImagePath.gradeImage3Path;
									break;
								case "投票":
									setShowText("反对", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_opposeImage : ImagePath.waiverImagePath;
									break;
							}
						}
						else if (ticket == "4" && !OpenMic && !callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第四人选", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_personImage4 : ImagePath.personImage4Path;
									break;
								case "评级":
									setShowText("第四级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeImage4 : ImagePath.gradeImage4Path;
									break;
							}
						}
						else if (ticket == "5" && !OpenMic && !callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第五人选", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_personImage5 : ImagePath.personImage5Path;
									break;
								case "评级":
									setShowText("第五级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeImage5 : ImagePath.gradeImage5Path;
									break;
							}
						}
						else if (ticket == "no" && !OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("未选举", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_nopersonWaterImage : ImagePath.nopersonImagePath_C;
									break;
								case "评级":
									setShowText("未评级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_NogradeWaterImage : ImagePath.nogradeImagePath_C;
									break;
								case "投票":
									setShowText("未投票", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_novoteImageWater : ImagePath.novoteImagePath_C;
									break;
							}
						}
						else if (ticket == "1" && !OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第一人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personWaterImage1 : ImagePath.personImage1Path_C;
									break;
								case "评级":
									setShowText("第一级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeWaterImage1 : ImagePath.gradeImage1Path_C;
									break;
								case "投票":
									setShowText("赞成", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_agreedImageWater : ImagePath.agreedImagePath_C;
									break;
							}
						}
						else if (ticket == "2" && !OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第二人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personWaterImage2 : ImagePath.personImage2Path_C;
									break;
								case "评级":
									setShowText("第二级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeWaterImage2 : ImagePath.gradeImage2Path_C;
									break;
								case "投票":
									setShowText("弃权", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_waiverImageWater : ImagePath.opposeImagePath_C;
									break;
							}
						}
						else if (ticket == "3" && !OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第三人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personWaterImage3 : ImagePath.personImage3Path_C;
									break;
								case "评级":
									setShowText("第三级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeWaterImage3 : ImagePath.gradeImage3Path_C;
									break;
								case "投票":
									setShowText("反对", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_opposeImageWater : ImagePath.waiverImagePath_C;
									break;
							}
						}
						else if (ticket == "4" && !OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第四人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personWaterImage4 : ImagePath.personImage4Path_C;
									break;
								case "评级":
									setShowText("第四级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeWaterImage4 : ImagePath.gradeImage4Path_C;
									break;
							}
						}
						else if (ticket == "5" && !OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第五人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personWaterImage5 : ImagePath.personImage5Path_C;
									break;
								case "评级":
									setShowText("第五级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeWaterImage5 : ImagePath.gradeImage5Path_C;
									break;
							}
						}
						else if (ticket == "no" && OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("未选举", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_nopersonTallWaterImage : ImagePath.nopersonImagePath_FC;
									break;
								case "评级":
									setShowText("未评级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_NogradeTallWaterImage : ImagePath.nogradeImagePath_FC;
									break;
								case "投票":
									setShowText("未投票", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_novoteImageTallWater : ImagePath.novoteImagePath_FC;
									break;
							}
						}
						else if (ticket == "1" && OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第一人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personTallWaterImage1 : ImagePath.personImage1Path_FC;
									break;
								case "评级":
									setShowText("第一级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeTallWaterImage1 : ImagePath.gradeImage1Path_FC;
									break;
								case "投票":
									setShowText("赞成", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_agreedImageTallWater : ImagePath.agreedImagePath_FC;
									break;
							}
						}
						else if (ticket == "2" && OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第二人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personTallWaterImage2 : ImagePath.personImage2Path_FC;
									break;
								case "评级":
									setShowText("第二级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeTallWaterImage2 : ImagePath.gradeImage2Path_FC;
									break;
								case "投票":
									setShowText("弃权", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_waiverImageTallWater : ImagePath.opposeImagePath_FC;
									break;
							}
						}
						else if (ticket == "3" && OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第三人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personTallWaterImage3 : ImagePath.personImage3Path_FC;
									break;
								case "评级":
									setShowText("第三级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeTallWaterImage3 : ImagePath.gradeImage3Path_FC;
									break;
								case "投票":
									setShowText("反对", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_opposeImageTallWater : ImagePath.waiverImagePath_FC;
									break;
							}
						}
						else if (ticket == "4" && OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第四人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personTallWaterImage4 : ImagePath.personImage4Path_FC;
									break;
								case "评级":
									setShowText("第四级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeTallWaterImage4 : ImagePath.gradeImage4Path_FC;
									break;
							}
						}
						else if (ticket == "5" && OpenMic && callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第五人选", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_personTallWaterImage5 : ImagePath.personImage5Path_FC;
									break;
								case "评级":
									setShowText("第五级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeTallWaterImage5 : ImagePath.gradeImage5Path_FC;
									break;
							}
						}
						// The open-mic-without-call cases form a second chain; their conditions
						// exclude every case of the chain above, so at most one branch runs.
						if (ticket == "no" && OpenMic && !callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("未选举", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_nopersonTallImage : ImagePath.nopersonImagePath_F;
									break;
								case "评级":
									setShowText("未评级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_NogradeTallImage : ImagePath.nogradeImagePath_F;
									break;
								case "投票":
									setShowText("未投票", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_novoteImageTall : ImagePath.novoteImagePath_F;
									break;
							}
						}
						else if (ticket == "1" && OpenMic && !callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第一人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personTallImage1 : ImagePath.personImage1Path_F;
									break;
								case "评级":
									setShowText("第一级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeTallImage1 : ImagePath.gradeImage1Path_F;
									break;
								case "投票":
									setShowText("赞成", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_agreedImageTall : ImagePath.agreedImagePath_F;
									break;
							}
						}
						else if (ticket == "2" && OpenMic && !callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第二人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personTallImage2 : ImagePath.personImage2Path_F;
									break;
								case "评级":
									setShowText("第二级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeTallImage2 : ImagePath.gradeImage2Path_F;
									break;
								case "投票":
									setShowText("弃权", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_waiverImageTall : ImagePath.opposeImagePath_F;
									break;
							}
						}
						else if (ticket == "3" && OpenMic && !callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第三人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personTallImage3 : ImagePath.personImage3Path_F;
									break;
								case "评级":
									setShowText("第三级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeTallImage3 : ImagePath.gradeImage3Path_F;
									break;
								case "投票":
									setShowText("反对", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_opposeImageTall : ImagePath.waiverImagePath_F;
									break;
							}
						}
						else if (ticket == "4" && OpenMic && !callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第四人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personTallImage4 : ImagePath.personImage4Path_F;
									break;
								case "评级":
									setShowText("第四级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeTallImage4 : ImagePath.gradeImage4Path_F;
									break;
							}
						}
						else if (ticket == "5" && OpenMic && !callwater)
						{
							switch (ParentControl.CurVoteMode)
							{
								case "选举":
									setShowText("第五人选", true, 2, true);
									image = Ischairman ? ImagePath.Chairman_personTallImage5 : ImagePath.personImage5Path_F;
									break;
								case "评级":
									setShowText("第五级", true, 1, true);
									image = Ischairman ? ImagePath.Chairman_gradeTallImage5 : ImagePath.gradeImage5Path_F;
									break;
							}
						}
					}
					break;
				// Online mode shows the online image when isonline is true and the leave image
				// otherwise.
				case 4:
					image = !isonline ? ImagePath.leaveImagePath : ImagePath.onlineImagePath;
					break;
				// Breakdown mode leaves the image alone. It only sets onlineText, isGreen and the
				// breakdown marker for code outside this method, and clears them when the state is
				// unknown.
				case 5:
					if (isbreakdown.GetValueOrDefault() == true && isbreakdown.HasValue)
					{
						onlineText = "故障";
						isDrawbreakdownimage = true;
						isGreen = false;
						break;
					}
					else if (isbreakdown.GetValueOrDefault() == false && isbreakdown.HasValue)
					{
						onlineText = "在线";
						isGreen = true;
						isDrawbreakdownimage = true;
						break;
					}
					else
					{
						onlineText = null;
						if (isDrawbreakdownimage)
							isDrawbreakdownimage = false;
						break;
					}
				// IC sign mode maps the tri-state isicsign to signed, unsigned or leave images.
				case 6:
					if (isicsign.GetValueOrDefault() == true && isicsign.HasValue)
					{
						image = ImagePath.signImagePath;
						break;
					}
					else if (isicsign.GetValueOrDefault() == false && isicsign.HasValue)
					{
						image = ImagePath.nosignImagePath;
						break;
					}
					else
					{
						image = ImagePath.leaveImagePath;
						break;
					}
				default:
					return;
			}
		}

		/// <summary>
		/// Stores the caption and its brush (white when isWhite, black otherwise), the position
		/// code and the show flag in one step.
		/// </summary>
		public void setShowText(string text, bool isWhite, int pos, bool isShow)
		{
			showText = text;
			forceColor = isWhite ? Brushes.White : Brushes.Black;
			tPos = pos;
			isShowText = isShow;
		}

		/// <summary>
		/// Exposes the unit's menu; replacing it bypasses InitContextMenu, so a replacement must
		/// keep the same item positions for OpenContextMenu.
		/// </summary>
		public override ContextMenuStrip ContextMenu
		{
			get
			{
				return contextMenu;
			}
			set
			{
				contextMenu = value;
			}
		}

		public override string Type
		{
			get
			{
				return entryUnit;
			}
		}

		/// <summary>
		/// Sends the IC update request for this ID, then resends name and office only when both are
		/// non-empty.
		/// </summary>
		public void ReplayIcUpdate()
		{
			m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.ApplyICUpdate(ConverHex.ConverToHex(3, MicID)));
			// One empty field is enough to skip the name-and-office packet.
			if (!(personName != "") || !(position != ""))
				return;
			string str1 = ConverHex.ConverToHex(4, MicID);
			string str2 = ConverHex.ConverToGBK(personName);
			string str3 = ConverHex.ConverToGBK(position);
			m_RootNodeSingle.CurMeet?.SendAll(ProtocolAssembly.UpdateNameOffice(str1, str2, str3));
		}

		/// <summary>
		/// Builds a parameterized insert of this unit's page, ID, truncated integer bounds, scale,
		/// tab order, person details and display flags, and queues it on the given database object.
		/// </summary>
		public override void SaveToDataBase(DigSqlite msqlite)
		{
			GSQLiteCommand gsqLiteCommand = new GSQLiteCommand();
			gsqLiteCommand.GCommandText = "INSERT INTO TB_UNIT_DIG(PAGE_ID,ID,X,Y,WIDTH,HEIGHT,ScaleVal,TAB_INDEX,IMG_TYPE,NATIONALITY,NATION,BIRTH_PLACE,BIRTH_DAY,GRADUATE_COLLEGE,MeetName,SHOWID,SHOWNAME,FONT_SIZE) \r\n                                VALUES (@PAGE_ID,@id, @x, @y, @width, @height,@ScaleVal, @tabindex, @imgtype, @seatID, @nation, @birthplace, @birthday, @GC,@MeetName,@SHOWID,@SHOWNAME,@fsize);";
			gsqLiteCommand.ParametersAddWithValue("@PAGE_ID", pageid);
			gsqLiteCommand.ParametersAddWithValue("@id", MicID);
			gsqLiteCommand.ParametersAddWithValue("@x", (int)Rectangle.X);
			gsqLiteCommand.ParametersAddWithValue("@y", (int)Rectangle.Y);
			gsqLiteCommand.ParametersAddWithValue("@width", (int)Rectangle.Width);
			gsqLiteCommand.ParametersAddWithValue("@height", (int)Rectangle.Height);
			gsqLiteCommand.ParametersAddWithValue("@ScaleVal", ScaleVal);
			gsqLiteCommand.ParametersAddWithValue("@tabindex", TabIndex);
			gsqLiteCommand.ParametersAddWithValue("@imgtype", 0);
			gsqLiteCommand.ParametersAddWithValue("@MeetName", meetname);
			// The seat label from SeatID is stored in the NATIONALITY column.
			gsqLiteCommand.ParametersAddWithValue("@seatID", SeatID);
			gsqLiteCommand.ParametersAddWithValue("@nation", nation);
			gsqLiteCommand.ParametersAddWithValue("@birthplace", birthPlace);
			gsqLiteCommand.ParametersAddWithValue("@birthday", birthDay);
			gsqLiteCommand.ParametersAddWithValue("@SHOWID", showPosition ? "1" : "0");
			gsqLiteCommand.ParametersAddWithValue("@SHOWNAME", showName ? "1" : "0");
			gsqLiteCommand.ParametersAddWithValue("@GC", graduateCollege);
			// Entries have the form "id+x+size": "15+a+14" gives num 2 and length 4, so str1 is
			// "15" and str2 is "14". Entries with fewer than two plus signs are skipped.
			foreach (string fontSize in Code.Common.FontSizeList)
			{
				int num = fontSize.IndexOf("+");
				int length = fontSize.IndexOf("+", num + 1);
				if (num != -1 && length != -1)
				{
					string str1 = fontSize.Substring(0, num);
					string str2 = fontSize.Substring(length + 1);
					// When several entries match this ID, the last one wins; a size of 0 or below
					// falls back to 12.
					if (MicID.ToString() == str1)
					{
						FontSize = int.Parse(str2);
						if (FontSize <= 0)
							FontSize = 12;
					}
				}
			}
			gsqLiteCommand.ParametersAddWithValue("@fsize", FontSize);
			// The command is handed to the database object's list instead of being executed here.
			msqlite.InsertIntoSQLiteCmdList(gsqLiteCommand);
		}

		public override void LoadFromDataBase(int id, string index)
		{
		}
	}
}
