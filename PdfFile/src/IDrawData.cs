/*
 * Page source contract: a page count and a bitmap for a page number.
 */
using System.Drawing;

namespace PdfFile
{
    public interface IDrawData
    {
        Bitmap GetPageBitmap(int pageNumber);
        int Pages { get; }
    }
}
