/*
 * Shows and applies permission flags for selected DrawRectangle units in a meeting. The second
 * constructor takes the clicked unit and the root node. Load fills the check boxes from the unit's
 * can* flags and, for a single selection, then overrides them from a permission.ini line keyed by
 * the unit's MicID. OK rewrites that line, copies the inverted box states onto every selected
 * rectangle, and sends one MikeRight command per permission through the current meeting. Toggling
 * the forbidden-ID box sends its own command at once and locks the other boxes while it is set.
 */
using Code;
using NetCommunicate;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DrawTools
{
    internal partial class ObjectProperty : Form
    {
        private DrawHost drawhost = new DrawHost();
        /// <summary>
        /// The unit whose MicID and flags seed the dialog; the forbidden-ID command and the
        /// permission.ini line apply to it alone.
        /// </summary>
        private DrawRectangle unit;
        private List<string> ListString = new List<string>();
        private RootNodeSingle m_RootNode;
        public ObjectProperty()
        {
            
            InitializeComponent();
            Code.LanguageHelper.SetLang(Code.LanguageHelper.LANG, this, this.GetType(), false);
        }
        /// <summary>
        /// Load and the event handlers read unit and m_RootNode, which only this constructor sets.
        /// m_RootNode is assigned before the check below because setting Checked to true raises
        /// checkBoxForbiddenID_CheckedChanged, which reads it.
        /// </summary>
        public ObjectProperty(DrawRectangle o,RootNodeSingle root)
        {
            InitializeComponent();
            Code.LanguageHelper.SetLang(Code.LanguageHelper.LANG, this, this.GetType(), false);
            unit = o;
            m_RootNode = root;
            if (o.forbidden==true)
            {
                checkBoxForbiddenID.Checked = true;
            }
        }
        #region 窗口的Load事件
        private void ObjectProperty_Load(object sender, EventArgs e)
        {
            if (unit.ParentControl.drawAreaDoc.GraphicsList.SelectionCount == 1)
            {
                // Each box means "forbidden", so it shows the negation of the matching can* flag.
                textBoxID.Text = unit.MicID.ToString();
                checkBoxTalk.Checked = !unit.canTalk;
                checkBoxVote.Checked = !unit.canVote;
                checkBoxCheck.Checked = !unit.canCheck;
                checkBLaunchSign.Checked = !unit.canLaunchCheck;
                checkBLaunchVote.Checked = !unit.canLaunchVote;
                filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "permission.ini");
                if (!File.Exists(filePath))
                    File.Create(filePath).Dispose();
                else
                {
                    // Lines have the form =MicID=forbidden,talk,vote,check. Wrapping the ID in '='
                    // keeps MicID 5 from matching a line for 15.
                    string line = File.ReadLines(filePath).ToList().Find(s => s.Contains("="+unit.MicID.ToString()+"="));
                    if (!string.IsNullOrEmpty(line))
                    {
                        var split = line.Split(',');
                        if (split != null && split.Length == 4)
                        {
                            // Example: "=5=False,True,False,False" splits into four parts.
                            // "=5=false" holds no "true", so forbidden stays clear, and talk is
                            // checked. The launch boxes are not stored and keep their flag values.
                            // Checking this box here raises its handler, which sends a command.
                            checkBoxForbiddenID.Checked = split[0].ToLower().Contains("true");
                            checkBoxTalk.Checked = split[1].ToLower().Contains("true");
                            checkBoxVote.Checked = split[2].ToLower().Contains("true");
                            checkBoxCheck.Checked = split[3].ToLower().Contains("true");
                        }
                    }
                }
            }
            else if (unit.ParentControl.drawAreaDoc.GraphicsList.SelectionCount > 1)
            {
                // With several units selected no single ID applies, so the ID field is hidden and
                // filePath stays null.
                textBoxID.Visible = false;
                label1.Visible = false;
            }

            // The launch-sign and launch-vote boxes are shown only for desktop units.
            if (unit.Isdesktop == true)
            {
                checkBLaunchSign.Visible = true;
                checkBLaunchVote.Visible = true;
            }
            else
            {
                checkBLaunchSign.Visible = false;
                checkBLaunchVote.Visible = false;
            }
        }


        #endregion
        #region 窗口的FormClosed事件
        private void ObjectProperty_FormClosed(object sender, EventArgs e)
        {
            
        }
        #endregion
        #region 按钮的Click事件
        /// <summary>
        /// Only Load sets this, and only for a single selection. While it is null, File.Exists
        /// returns false and OK skips the file update.
        /// </summary>
        string filePath = null;
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The OK button is also disabled while this box is checked; see its CheckedChanged
            // handler.
            if (checkBoxForbiddenID.Checked == true)
                return;
            if (File.Exists(filePath))
            {
                string str = File.ReadAllLines(filePath).ToList().Find(s => s.Contains("=" + unit.MicID.ToString() + "="));
                if (!string.IsNullOrEmpty(str))
                {
                    // The old line is removed by replacing it together with its trailing CRLF, and
                    // then the new line is appended. The latest state for the ID therefore ends
                    // the file.
                    string txt = File.ReadAllText(filePath);
                    txt = txt.Replace(str + "\r\n", "");
                    File.WriteAllText(filePath, txt);
                }
                File.AppendAllText(filePath, $"={unit.MicID}={checkBoxForbiddenID.Checked},{checkBoxTalk.Checked},{checkBoxVote.Checked},{checkBoxCheck.Checked}\r\n");
            }
            SendThread();
            Close();
        }
        #endregion
        #region 发送线程方法
        /// <summary>
        /// Works in two passes. The first writes the negated box states onto every selected
        /// rectangle and repaints. The second sends commands for each selected rectangle, built
        /// with that rectangle's own MicCode.
        /// </summary>
        private void SendThread()//给相应终端发送指令
        {
            ListString.Clear();
            string MicCode = ConverHex.ConverToHex(3, unit.MicID);
            // Codes paired as forbidden/allowed: talk 2/3, vote 4/5, sign-in 6/7, launch vote 8/9,
            // launch sign A/B.
            string[] str = new string[] { "2", "3", "4", "5", "6", "7", "8", "9", "A", "B" };
            // The flags change on every selected unit, and the commands below are sent with each
            // selected unit's MicCode.
            foreach (DrawRectangle d in unit.ParentControl.drawAreaDoc.GraphicsList.Selection.OfType<DrawRectangle>())
            {              
                if (d.Selected == true)
                {
                    d.canTalk = !checkBoxTalk.Checked;
                    d.canVote = !checkBoxVote.Checked;
                    d.canCheck = !checkBoxCheck.Checked;
                    d.canLaunchCheck = !checkBLaunchSign.Checked;
                    d.canLaunchVote = !checkBLaunchVote.Checked;
                }
            }
            unit.ParentControl.Refresh();
            string strTalk = null, strVote = null, strCheck = null,strLSign=null,strLVote=null;
            foreach (DrawRectangle d in unit.ParentControl.drawAreaDoc.GraphicsList.Selection.OfType<DrawRectangle>())
            {
                if (d.Selected != true)
                    continue;
                MicCode = ConverHex.ConverToHex(3, d.MicID);
                if (checkBoxTalk.Checked == false)
                {             
                    strTalk = ProtocolAssembly.MikeRight(MicCode, str[1]);
                }
                else
                {               
                    strTalk = ProtocolAssembly.MikeRight(MicCode, str[0]);                
                }
                m_RootNode.CurMeet?.SendAll(strTalk); 
                if (checkBoxVote.Checked == false)
                {
                    strVote = ProtocolAssembly.MikeRight(MicCode, str[3]);
                }
                else
                {
                    strVote = ProtocolAssembly.MikeRight(MicCode, str[2]);
                }
                m_RootNode.CurMeet?.SendAll(strVote); 
                if (checkBoxCheck.Checked == false)
                {
                    strCheck = ProtocolAssembly.MikeRight(MicCode, str[5]);
                }
                else
                {
                    // Forbidding sign-in on a selected unit also sets the meeting's
                    // IsForbidenIDSign. Allowing sign-in does not clear it here.
                    m_RootNode.CurMeet.IsForbidenIDSign = true;
                    strCheck = ProtocolAssembly.MikeRight(MicCode, str[4]);
                }

                m_RootNode.CurMeet?.SendAll(strCheck);

                // Launch commands are sent only for chairman units, after that unit's talk, vote
                // and sign-in commands.
                if (d.Ischairman == true)
                {
                    if (checkBLaunchSign.Checked == false)
                    {
                        strLSign = ProtocolAssembly.MikeRight(MicCode, str[9]);
                    }
                    else
                    {
                        strLSign = ProtocolAssembly.MikeRight(MicCode, str[8]);
                    }
                    m_RootNode.CurMeet?.SendAll(strLSign);
                    if (checkBLaunchVote.Checked == false)
                    {
                        strLVote = ProtocolAssembly.MikeRight(MicCode, str[7]);
                    }
                    else
                    {
                        strLVote = ProtocolAssembly.MikeRight(MicCode, str[6]);
                    }
                    m_RootNode.CurMeet?.SendAll(strLVote);

                }
            }

        }
        

        #endregion
        #region 禁止ID的勾选事件
        private void checkBoxForbiddenID_CheckedChanged(object sender, EventArgs e)
        {
            // Without a connection the box is forced back to unchecked. That change raises this
            // handler again, which reaches this branch and stops, because the value no longer
            // changes.
            if(!m_RootNode.CurMeet.ExistConnecton())
            {
                checkBoxForbiddenID.Checked = false;
                return;
            }
            string MicCode = ConverHex.ConverToHex(3, unit.MicID);
            // Code "0" forbids the ID and "1" lifts it. While the ID is forbidden, the other boxes
            // and OK are disabled. The forbidden flag changes only when a connection exists.
            if (checkBoxForbiddenID.Checked == true)
            {
                checkBoxTalk.Enabled = false;
                checkBoxVote.Enabled = false;
                checkBoxCheck.Enabled = false;
                checkBLaunchSign.Enabled = false;
                checkBLaunchVote.Enabled = false;
                buttonOK.Enabled = false;
                if (m_RootNode.CurMeet.ExistConnecton())
                {
                    m_RootNode.CurMeet?.SendAll(ProtocolAssembly.MikeRight(MicCode, "0"));
                    unit.forbidden = true;
                }
            }
            else 
            {
                checkBoxTalk.Enabled = true;
                checkBoxVote.Enabled = true;
                checkBoxCheck.Enabled = true;
                checkBLaunchSign.Enabled = true;
                checkBLaunchVote.Enabled = true;
                buttonOK.Enabled = true;
                if (m_RootNode.CurMeet.ExistConnecton())
                {
                    m_RootNode.CurMeet?.SendAll(ProtocolAssembly.MikeRight(MicCode, "1"));
                    unit.forbidden = false;
                }
            }
            // enforce is set and the control is repainted whether the box was checked or cleared.
            unit.enforce = true;
            unit.ParentControl.Refresh();
        }
        #endregion
    }
}
