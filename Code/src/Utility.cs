/*
 * Static helpers for a WinForms app: centering a child form on its parent, blank and resized
 * bitmaps, saving images at quality 95, and managing three folders under the startup path. The
 * path properties rebuild their strings on each read. CreateTmpDirectory deletes and recreates the
 * database and Tempfile folders, while ClearPdf and clearTemplate remove only top-level files. For
 * sizing, GetThumbnailImageKeepRatio first fits the box with GetImageSize, then draws with
 * GetThumbnailImage.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Code
{
    public static class Utility
    {
        /**
     * 获取父窗体中央的点
     */
        public static Point GetParentCenterPoint(Form parent, Form chird) {

            int y = 0;
            // The parent's client area is mapped to screen space so the result can be used as a
            // screen location for the child; e.g. parent client width 800 at screen X 100 and
            // child width 200 give x = 300 + 100 = 400.
            Rectangle rect = parent.ClientRectangle;
            Rectangle rect1 = chird.ClientRectangle;
            Rectangle r = parent.RectangleToScreen(rect);
            int x = (rect.Width - rect1.Width) / 2 + r.X;
            y = (rect.Height - rect1.Height) / 2 + r.Y;
            return (new Point(x, y));
        }
        public static Bitmap CreatorDefualtBgimg(int width, int height, Color color)
        {
            // The caller owns the returned bitmap and must dispose it; only the temporary Graphics
            // is released here.
            Bitmap Image = new Bitmap(width, height);
            //生成画布，完成绘图工作
            Graphics g = Graphics.FromImage(Image);
            g.Clear(color);
            g.Dispose();
            return Image;
        }
        //PDF保存路径
        public static string TempPdfPath {
            get {
                string path = Application.StartupPath + "\\Tempfile\\";
                path.Replace("\\\\", "\\");
                return path;
            }
        }
        //Template保存路径
        public static string TemplatePath {
            get {
                string path = Application.StartupPath + "\\templates\\";
                path.Replace("\\\\", "\\");
                return path;
            }
        }
        //数据库保存路径
        public static string PathDataBase {
            get {
                string path = Application.StartupPath + "\\database\\";
                path.Replace("\\\\", "\\");
                return path;
            }
        }
        //创建文件目录
        public static void CreateTmpDirectory() {
            // Each cleanup catches and logs its own errors, so a failure in the database folder
            // does not stop the Tempfile folder from being reset.
            CleanPathDataBase();  //清理DataBase文件目录
            CleanTempPdfFile(); //清理TempPdfPath文件目录         
                        
        }
        //清理DataBase文件目录
        public static void CleanPathDataBase() {
            try
            {
                if (Directory.Exists(PathDataBase))
                {
                    // Recursive delete removes everything beneath the folder before it is
                    // recreated empty.
                    Directory.Delete(PathDataBase, true);
                }
                if (!Directory.Exists(PathDataBase))
                {
                    Directory.CreateDirectory(PathDataBase);
                }
            } catch(Exception ex)
            {
                Console.WriteLine(ex.ToString());
                LogHelper.WriteLog(ex);
            }
        }
        //清理TempPdfPath文件目录
        public static void CleanTempPdfFile() {
            try
            {
                if (Directory.Exists(TempPdfPath))
                {
                    Directory.Delete(TempPdfPath, true);
                }
                if (!Directory.Exists(TempPdfPath))
                {
                    Directory.CreateDirectory(Application.StartupPath + "\\Tempfile\\");
                }                
            } catch(Exception ex)
            {
                Console.WriteLine(ex.ToString());
                LogHelper.WriteLog(ex);
            }            
        }
        //编辑页面标签获得版面名称
        public static string GetNewPageName(Code.DataInfo.MeetNode mNode) {
            string pageName = LanguageHelper.get("b_main_frm_custom_template_name");//自定义标签名称
            // Starting at -1 means that when no title carries a numeric suffix, the new name ends
            // in 0.
            int maxValue = -1;
            foreach (Code.DataInfo.IBaseNode base_node in (mNode).ListNodes)
            {
                if (base_node.TitleName.StartsWith(pageName))
                {
                    try {
                        // The text after the prefix must parse as an integer; e.g. titles with
                        // suffixes 3 and 7 give 8. A non-numeric suffix throws, is logged, and
                        // that node is skipped.
                        string endStr = base_node.TitleName.Substring(pageName.Length);
                        if (maxValue < Int32.Parse(endStr))
                        {
                            maxValue = Int32.Parse(endStr);
                        }
                    } catch(Exception ex) {
                        Console.WriteLine(ex.ToString());
                        LogHelper.WriteLog(ex);
                    }
                }
            }
            return pageName + (maxValue + 1).ToString();
        }
        public static List<FileInfo> getDigTemplateFileList() {
            List<FileInfo> fileList = new List<FileInfo>();
            try
            {
                DirectoryInfo folder = new DirectoryInfo(Utility.TemplatePath);
                if (folder.Exists && folder.GetFiles() != null)
                {
                    foreach (FileInfo file in folder.GetFiles())
                    {
                        if (file != null && file.Exists)
                        {
                            // This is a substring test on the extension, so any extension
                            // containing the lowercase text dig matches, not only an exact one.
                            if (Path.GetExtension(file.FullName).IndexOf("dig") >= 0) {
                                fileList.Add(file);
                            }                          
                        }
                    }
                }
            } catch(Exception ex)
            {
                // Errors are only printed, and the files gathered before the error are still
                // returned.
                Console.WriteLine(ex.ToString());
            }            
            return fileList;
        }
        public static void ClearPdf()
        {
            DirectoryInfo dir = new DirectoryInfo(Utility.TempPdfPath);
            // Only files directly in the folder are deleted; subfolders stay. GetFiles throws if
            // the folder does not exist, so it should already have been created, e.g. by
            // CreateTmpDirectory.
            foreach (FileInfo f in dir.GetFiles())
            {
                File.Delete(Utility.TempPdfPath + "\\" + f.Name);
            }
        }
        public static void clearTemplate()
        {
            DirectoryInfo dir = new DirectoryInfo(Utility.TemplatePath);
            // Same as ClearPdf but for the templates folder; exceptions are not caught here.
            foreach (FileInfo f in dir.GetFiles())
            {
                File.Delete(Utility.TemplatePath + "\\" + f.Name);
            }
        }

        /// <summary>
        /// 改变图像大小（缩略图）
        /// </summary>
        /// <param name="image">原始图像</param>
        /// <param name="width">目标宽</param>
        /// <param name="height">目标高</param>
        /// <returns>目标图像</returns>
        public static Image GetThumbnailImage(Image image, int width, int height)
        {
            // A null image or a non-positive size returns null instead of a bitmap.
            if (image == null || width < 1 || height < 1)
            {
                return null;
            }

            // The whole source is stretched to exactly width by height, so the aspect ratio is
            // kept only if the caller's size already has it.
            Image thumbImg = new Bitmap(width, height);
            using (Graphics thumbGraph = Graphics.FromImage(thumbImg))
            {
                //设置高质量插值
                thumbGraph.InterpolationMode = InterpolationMode.HighQualityBicubic;
                //设置高质量,低速度呈现平滑程度
                thumbGraph.SmoothingMode = SmoothingMode.HighQuality;
                //消除锯齿
                thumbGraph.CompositingQuality = CompositingQuality.HighQuality;
                //清空
                thumbGraph.Clear(Color.Transparent);
                //绘制图像
                thumbGraph.DrawImage(image, new Rectangle(0, 0, width, height),
                    new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);

                return thumbImg;
            }
        }

        /// <summary>
        /// 改变图像大小，保持原始比例，没有改变部分背景色透明填充（缩略图）
        /// </summary>
        /// <param name="image">原始图像</param>
        /// <param name="width">目标缩略图宽</param>
        /// <param name="height">目标缩略图高</param>
        /// <returns>缩略图</returns>
        public static Image GetThumbnailImageKeepRatio(Image image, int width, int height)
        {
            Size size = GetImageSize(image, width, height);
            // If GetImageSize returns Size.Empty because of a null image or a bad box,
            // GetThumbnailImage then returns null.
            return GetThumbnailImage(image, size.Width, size.Height);
        }

        /// <summary>
        /// 计算要改变大小的图像大小（保持原始比例）
        /// </summary>
        /// <param name="picture">原始图像</param>
        /// <param name="percent">变化比例（1-100的整数值）</param>
        /// <returns>变化后图像大小</returns>
        public static Size GetImageSize(Image picture, int percent)
        {
            //原始图像不为空，变化比例必须是正整数
            if (picture == null || percent < 1)
            {
                return Size.Empty;
            }

            // Scales both sides by the percentage and then fits the result with the box overload.
            // For example, 400x200 at 50 percent gives a 200x100 box, and the fit keeps 200x100.
            int width = picture.Width * percent / 100;
            int height = picture.Height * percent / 100;
            return GetImageSize(picture, width, height);
        }

        /// <summary>
        /// 计算要改变大小的图像大小（保持原始比例）
        /// </summary>
        /// <param name="picture">原始图像</param>
        /// <param name="width">显示区域宽</param>
        /// <param name="height">显示区域高</param>
        /// <returns>变化后图像大小</returns>
        public static Size GetImageSize(Image picture, int width, int height)
        {
            //原始图像不为空、显示区域的高宽必须大于0
            if (picture == null || width < 1 || height < 1)
            {
                return Size.Empty;
            }

            Size size = new Size(width, height); //图片显示大小
            // Both ratios are derived from the source image; the requested width and height only
            // bound the result.
            double pictureRate = (double)picture.Height / (double)picture.Width; //原始图片的高宽比
            double ctrlRate = (double)picture.Width / (double)picture.Height; //原始图片的宽高比
            int heiCopy = size.Height;
            int widCopy = size.Width;
            size.Height = heiCopy;
            if (ctrlRate > 0.0)
            { //除数大于0
                // The first try keeps the full box height and derives the width from the source's
                // width-to-height ratio.
                size.Width = Convert.ToInt32(size.Height * ctrlRate);
            }
            // If that width overflows the box, the width is clamped and the height derived
            // instead. E.g. a 400x200 image in a 100x100 box: 100*2 = 200 > 100, so the result is
            // 100x50.
            if (size.Width > widCopy)
            {
                size.Width = widCopy;
                size.Height = Convert.ToInt32(size.Width * pictureRate);
            }

            return size;
        }

        /// <summary>
        /// 获取图像编码信息
        /// </summary>
        /// <param name="mimeType">包含编码信息的类型，如image/jepg</param>
        /// <returns>图像编码信息</returns>
        public static ImageCodecInfo GetCodecInfo(string mimeType)
        {
            ImageCodecInfo[] CodecInfo = ImageCodecInfo.GetImageEncoders();
            // The first encoder whose MIME type matches exactly (case-sensitive) is returned; null
            // means none is installed for that type.
            foreach (ImageCodecInfo ici in CodecInfo)
            {
                if (ici.MimeType == mimeType)
                {
                    return ici;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取图像编码信息
        /// </summary>
        /// <param name="format">参数指定格式名，如ImageFormat.Jpeg</param>
        /// <returns>图像编码信息</returns>
        public static ImageCodecInfo GetImageCodecInfo(ImageFormat format)
        {
            ImageCodecInfo[] CodecInfo = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo ici in CodecInfo)
            {
                // Encoders are matched on the format's GUID, and null is returned when none
                // matches, which is then passed on to SaveImage.
                if (ici.FormatID == format.Guid)
                {
                    return ici;
                }
            }
            return null;
        }

        /// <summary>
        /// 保存图像为文件
        /// </summary>
        /// <param name="image">Image 对象</param>
        /// <param name="savePath">保存路径</param>
        /// <param name="format">保存格式，如ImageFormat.Jpeg</param>
        public static void SaveImage(Image image, string savePath, ImageFormat format)
        {
            SaveImage(image, savePath, GetImageCodecInfo(format));
        }

        /// <summary>
        /// 保存图像为文件
        /// </summary>
        /// <param name="image">Image 对象</param>
        /// <param name="savePath">保存路径</param>
        /// <param name="ici">指定格式的编解码参数</param>
        private static void SaveImage(Image image, string savePath, ImageCodecInfo ici)
        {
            //设置 原图片 对象的 EncoderParameters 对象
            EncoderParameters parameters = new EncoderParameters(1);
            // Quality is fixed at 95 on the encoder's quality scale for every format saved through
            // this method.
            EncoderParameter parameter = new EncoderParameter(Encoder.Quality, ((long)95));
            parameters.Param[0] = parameter;
            image.Save(savePath, ici, parameters);
            // The parameters are disposed after Save returns; an exception from Save skips this
            // line.
            parameters.Dispose();
        }
    }
}
