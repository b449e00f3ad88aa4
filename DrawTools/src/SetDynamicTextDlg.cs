/*
 * Holds main type, sub type, show type and total people fields for a dynamic text; its constructor
 * takes the owner but sets nothing.
 */
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 动态文本类型：只有 DrawTextDynamic.itemType_Click 打开它，菜单已改连 NewitemType_Click（NewTextDialog）
    /// </summary>
    internal class SetDynamicTextDlg : Form
    {
        public SetDynamicTextDlg(DrawTextDynamic owner) { }
        public string MainType;
        public string SubType;
        public string ShowType;
        public int TotalPeople;
    }
}
