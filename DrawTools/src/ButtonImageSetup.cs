/*
 * Form exposing a pushed-state and a released-state image as public fields; the constructor
 * assigns neither, so both start null.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 按钮图片设置：只有 DrawButton.itemSetImage_Click 打开它，而没有菜单项连到那个处理函数，所以只有它读的成员
    /// </summary>
    public class ButtonImageSetup : Form
    {
        public ButtonImageSetup(DrawButton owner) { }
        public Image PushImage;
        public Image ReleaseImage;
    }
}
