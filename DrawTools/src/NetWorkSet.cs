using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 网络设置：只有 DrawHost.itemMac_Click 打开它；主机菜单的“网络设置”连到 itemIP_Click（HostSetupDialog）
    /// </summary>
    public class NetWorkSet : Form
    {
    }
}
