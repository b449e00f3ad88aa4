using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Converters;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace PdfFile
{
    /// <summary>
    /// PDF 文档的图像来源：用 PDFium（Docnet.Core 包）把页面渲染成位图，页码从 0 开始。
    /// </summary>
    public class PdfDrawData : IDrawData, IDisposable
    {
        /// <summary>
        /// 渲染倍数：1 点 = 2 像素（144 dpi），A4 页约 1190x1684
        /// </summary>
        const double RenderScale = 2.0;

        IDocReader docReader;

        /// <summary>
        /// 打开 PDF 文件内容；不是 PDF 时抛出 Docnet 的异常
        /// </summary>
        public PdfDrawData(byte[] pdfData)
        {
            docReader = DocLib.Instance.GetDocReader(pdfData, new PageDimensions(RenderScale));
        }

        public int Pages
        {
            get { return docReader.GetPageCount(); }
        }

        /// <summary>
        /// 页面渲染后的像素大小
        /// </summary>
        public Size GetPageSize(int pageNumber)
        {
            using (IPageReader page = docReader.GetPageReader(pageNumber))
            {
                return new Size(page.GetPageWidth(), page.GetPageHeight());
            }
        }

        /// <summary>
        /// 渲染一页（白底），页码越界返回 null
        /// </summary>
        public Bitmap GetPageBitmap(int pageNumber)
        {
            if (pageNumber < 0 || pageNumber >= Pages)
                return null;
            using (IPageReader page = docReader.GetPageReader(pageNumber))
            {
                int width = page.GetPageWidth();
                int height = page.GetPageHeight();
                byte[] bgra = page.GetImage(new NaiveTransparencyRemover(255, 255, 255), RenderFlags.RenderAnnotations);
                Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, bmp.PixelFormat);
                Marshal.Copy(bgra, 0, data.Scan0, bgra.Length);
                bmp.UnlockBits(data);
                return bmp;
            }
        }

        public void Dispose()
        {
            docReader.Dispose();
        }
    }
}
