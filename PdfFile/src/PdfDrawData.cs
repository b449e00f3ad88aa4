/*
 * Renders PDF pages to GDI+ bitmaps through PDFium. The constructor copies the file bytes into
 * unmanaged memory and opens a document over them. The page-size and bitmap calls each load a
 * page, use it and close it again. Dispose closes the document and only then frees the buffer, and
 * the static constructor initialises the library once before any document call.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace PdfFile
{
    /// <summary>
    /// PDF 文档的图像来源：用 PDFium（NuGet 包 bblanchon.PDFium.Linux 的 libpdfium）把页面渲染成位图，页码从 0 开始。
    /// 不建立表单填写环境（FORMFILLINFO 须在整个文档生命期内固定在内存中），批注照常绘制。
    /// </summary>
    public class PdfDrawData : IDrawData, IDisposable
    {
        /// <summary>
        /// 渲染倍数：1 点 = 2 像素（144 dpi），A4 页约 1190x1684
        /// </summary>
        const double RenderScale = 2.0;

        /// <summary>
        /// Render flag that asks PDFium to draw the page's annotations.
        /// </summary>
        const int FPDF_ANNOT = 0x01;
        /// <summary>
        /// BGRA byte order matches the memory layout of GDI+ Format32bppArgb, so PDFium can write
        /// straight into the locked bitmap.
        /// </summary>
        const int FPDFBitmap_BGRA = 4;

        [DllImport("pdfium")] static extern void FPDF_InitLibrary();
        [DllImport("pdfium")] static extern IntPtr FPDF_LoadMemDocument(IntPtr data, int size, string password);
        [DllImport("pdfium")] static extern void FPDF_CloseDocument(IntPtr document);
        [DllImport("pdfium")] static extern int FPDF_GetPageCount(IntPtr document);
        [DllImport("pdfium")] static extern IntPtr FPDF_LoadPage(IntPtr document, int pageIndex);
        [DllImport("pdfium")] static extern void FPDF_ClosePage(IntPtr page);
        [DllImport("pdfium")] static extern double FPDF_GetPageWidth(IntPtr page);
        [DllImport("pdfium")] static extern double FPDF_GetPageHeight(IntPtr page);
        [DllImport("pdfium")] static extern IntPtr FPDFBitmap_CreateEx(int width, int height, int format, IntPtr firstScan, int stride);
        [DllImport("pdfium")] static extern void FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, uint color);
        [DllImport("pdfium")] static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);
        [DllImport("pdfium")] static extern void FPDFBitmap_Destroy(IntPtr bitmap);

        static PdfDrawData()
        {
            FPDF_InitLibrary();
        }

        /// <summary>
        /// 文件内容的非托管副本：PDFium 在文档关闭前一直读它
        /// </summary>
        IntPtr buffer;
        IntPtr document;

        /// <summary>
        /// 打开 PDF 文件内容；不是 PDF 时抛出 ArgumentException
        /// </summary>
        public PdfDrawData(byte[] pdfData)
        {
            // PDFium reads this buffer as long as the document is open. It is unmanaged so the
            // garbage collector cannot move it, and Dispose frees it after closing the document.
            buffer = Marshal.AllocHGlobal(pdfData.Length);
            Marshal.Copy(pdfData, 0, buffer, pdfData.Length);
            document = FPDF_LoadMemDocument(buffer, pdfData.Length, null);
            // A zero handle means the open failed, for example on non-PDF bytes or, with no
            // password given, a protected file. The buffer is freed here because an object whose
            // constructor threw gets no Dispose call.
            if (document == IntPtr.Zero)
            {
                Marshal.FreeHGlobal(buffer);
                buffer = IntPtr.Zero;
                throw new ArgumentException("not a PDF document");
            }
        }

        public int Pages
        {
            // PDFium is queried on every read; nothing is cached.
            get { return FPDF_GetPageCount(document); }
        }

        /// <summary>
        /// 页面渲染后的像素大小
        /// </summary>
        public Size GetPageSize(int pageNumber)
        {
            IntPtr page = FPDF_LoadPage(document, pageNumber);
            try
            {
                // PixelSize truncates, so a 595.28 x 841.89 point page gives 1190 x 1683.
                return PixelSize(page);
            }
            finally
            {
                // The page is closed even if measuring throws.
                FPDF_ClosePage(page);
            }
        }

        static Size PixelSize(IntPtr page)
        {
            return new Size((int)(FPDF_GetPageWidth(page) * RenderScale), (int)(FPDF_GetPageHeight(page) * RenderScale));
        }

        /// <summary>
        /// 渲染一页（白底），页码越界返回 null
        /// </summary>
        public Bitmap GetPageBitmap(int pageNumber)
        {
            // Out-of-range page numbers return null instead of reaching PDFium.
            if (pageNumber < 0 || pageNumber >= Pages)
                return null;
            IntPtr page = FPDF_LoadPage(document, pageNumber);
            try
            {
                Size size = PixelSize(page);
                Bitmap bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
                // Locks the GDI+ pixels so PDFium renders into them without a copy. The stride is
                // passed on so row padding matches.
                BitmapData data = bmp.LockBits(new Rectangle(Point.Empty, size), ImageLockMode.WriteOnly, bmp.PixelFormat);
                IntPtr target = FPDFBitmap_CreateEx(size.Width, size.Height, FPDFBitmap_BGRA, data.Scan0, data.Stride);
                // Filling with opaque white first makes areas the page does not paint come out
                // white instead of transparent.
                FPDFBitmap_FillRect(target, 0, 0, size.Width, size.Height, 0xFFFFFFFF);
                FPDF_RenderPageBitmap(target, page, 0, 0, size.Width, size.Height, 0, FPDF_ANNOT);
                // The PDFium bitmap only wraps the locked buffer, so destroying it leaves the
                // pixels in bmp. It is destroyed before the buffer is unlocked.
                FPDFBitmap_Destroy(target);
                bmp.UnlockBits(data);
                return bmp;
            }
            finally
            {
                FPDF_ClosePage(page);
            }
        }

        public void Dispose()
        {
            // A zero handle means the object is already disposed, so a repeated Dispose does
            // nothing.
            if (document == IntPtr.Zero)
                return;
            // The document is closed before its buffer is freed, because PDFium may read the
            // buffer until then.
            FPDF_CloseDocument(document);
            document = IntPtr.Zero;
            Marshal.FreeHGlobal(buffer);
            buffer = IntPtr.Zero;
        }
    }
}
