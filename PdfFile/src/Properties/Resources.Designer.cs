using System.Drawing;
using System.Globalization;
using System.Resources;

namespace PdfFile.Properties
{
    /// <summary>
    /// 强类型资源类：画笔、箭头菜单图标（Resources.resx，空白占位图）
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("PdfFile.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap pencil
        {
            get { return (Bitmap)ResourceManager.GetObject("pencil", Culture); }
        }

        internal static Bitmap pointer
        {
            get { return (Bitmap)ResourceManager.GetObject("pointer", Culture); }
        }
    }
}
