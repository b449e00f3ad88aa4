using System.Windows.Forms;

namespace Code
{
    /// <summary>
    /// 在线单元窗口（BMainFrm.frm）；主界面 exitonline 时关闭
    /// </summary>
    public class Frm_IsOnline : Form
    {
    }
}
