/*
 * Image shape for the drawing area that keeps an unscaled source bitmap and a display copy in
 * photo, which is rebuilt at the shape's size after each handle drag. A new shape takes its size
 * from ImagePath.staticImage, or from an explicit bitmap and rectangle. The context menu lets the
 * user swap in an image file. MoveHandleTo recomputes the rectangle, aspect-locked unless Ctrl is
 * held, and then calls ResizeImage. SaveToDataBase stores the source bitmap as PNG with the
 * rectangle truncated to whole pixels, and ZoomImage is a standalone helper that fits an image
 * into a fixed canvas.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using Code;
using Code.Sqlite;

namespace DrawTools
{
    class DrawImage : DrawRectangleBase
    {
        private const string entryRectangle = "Image";
        /// <summary>
        /// Full-resolution source kept apart from photo; every resize scales from this bitmap, so
        /// repeated drags do not compound scaling loss. It stays null after the parameterless
        /// constructor until Clone assigns it.
        /// </summary>
        private Bitmap _originalImage = null;
        /// <summary>
        /// Created empty for each instance and filled lazily by OpenContextMenu or by
        /// RefreshLanguage; clones start with their own empty strip.
        /// </summary>
        private ContextMenuStrip contextMenu = new System.Windows.Forms.ContextMenuStrip();

        #region constructor


        public DrawImage()
        {
        }

        /// <summary>
        /// Places the image at (x, y) at its natural pixel size, taken from ImagePath.staticImage,
        /// which must be non-null here or the Clone call throws. photo is a separate clone, so
        /// later resizes replace photo without touching the source.
        /// </summary>
        public DrawImage(float x, float y, DrawArea mcontrol)
        {
            ParentControl = mcontrol;
            _originalImage = ImagePath.staticImage;
            photo = _originalImage.Clone() as Bitmap;
            Rectangle = new RectangleF(x, y ,photo.Width, photo.Height);
        }
        /// <summary>
        /// Copies the given bitmap into a new Bitmap, so the caller keeps ownership of image. photo
        /// starts at the bitmap's own pixel size and is scaled to width and height only when
        /// ResizeImage next runs.
        /// </summary>
        public DrawImage(float x, float y, float width, float height, Bitmap image , DrawArea mcontrol)
        {
            ParentControl = mcontrol;
            _originalImage = new Bitmap(image);
            photo = new Bitmap(_originalImage.Clone() as Bitmap);
            Rectangle = new RectangleF(x, y, width, height);
        }
        #endregion
        /// <summary>
        /// Rebuilds the menu from scratch: clearing first keeps repeated calls from stacking
        /// duplicate items, and the label is fetched again through LanguageHelper so it follows the
        /// current language.
        /// </summary>
        public override void InitContextMenu()
        {
            contextMenu.Items.Clear();
            ToolStripMenuItem itemImage = new ToolStripMenuItem(LanguageHelper.get("draw_image_right_menu_image_setting"));

            contextMenu.Items.Add(itemImage);
            itemImage.Click -= new EventHandler(itemImage_Click);
            itemImage.Click += new EventHandler(itemImage_Click);
        }
        
        public override void RefreshLanguage()
        {
            InitContextMenu();
        }
        /// <summary>
        /// Replaces both the source and the display bitmap with the chosen file. The rectangle is
        /// left as it is, so photo shows at the file's native size until the next handle drag calls
        /// ResizeImage. Cancelling leaves both bitmaps unchanged, but the parent is refreshed
        /// either way.
        /// </summary>
        private void itemImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog opdlg = new OpenFileDialog();
            opdlg.Filter = "All Picture|*.jpg; *.png; *.bmp|PNG Picture|*.jpg *.png|JPG Picture|*.jpg|BMP Picture|*.bmp";
            if (opdlg.ShowDialog() == DialogResult.OK)
            {
                _originalImage = new Bitmap(opdlg.FileName);
                photo = _originalImage.Clone() as Bitmap;


            }
            ParentControl.Refresh();
        }

        #region override controls

        /// <summary>
        /// The menu is built on first use; a user logged in as ELoginType.COMMAND_USER_LOGIN gets
        /// no menu and so cannot replace the image.
        /// </summary>
        public override void OpenContextMenu(bool isSignal,int permission, Point pos)
        {
            if (contextMenu.Items.Count == 0)
            {
                InitContextMenu();
            }

            if (permission == (int)ELoginType.COMMAND_USER_LOGIN)  //视图
            {
                return;
            }
            contextMenu.Show(pos);    
        }
       
        /// <summary>
        /// The clone refers to the same _originalImage and photo objects as this instance rather
        /// than copying pixels. A later resize gives the clone a fresh photo, but the source bitmap
        /// stays shared. FillDrawObjectFields copies only ParentControl.
        /// </summary>
        public override DrawObject Clone()
        {
            DrawImage drawObject = new DrawImage();
            drawObject._originalImage = this._originalImage;
            drawObject.Rectangle = this.Rectangle;
            drawObject.photo = this.photo;

            drawObject.prejectivepot = this.prejectivepot;
            

            FillDrawObjectFields(drawObject);
            return drawObject;
        }

        public override void OnDoubleClick()
        {
            
        }

        /// <summary>
        /// Handles run clockwise from the top-left: 1 top-left, 2 top, 3 top-right, 4 right, 5
        /// bottom-right, 6 bottom, 7 bottom-left, 8 left. The dragged edge or corner moves to point
        /// while the opposite side stays anchored; the result is then applied and photo is rescaled
        /// from the source.
        /// </summary>
        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            bool isSignal = false;
            // True when Ctrl is not held, so aspect-locked resizing is the default and holding
            // Ctrl allows free stretching.
            bool IsShift = (Control.ModifierKeys & Keys.Control) != Keys.Control;


            // Aspect ratio before this drag; above 1 means wider than tall. Every locked branch
            // derives one side from the other with this value.
            float scale = Rectangle.Width / Rectangle.Height;
            float left = Rectangle.Left;
            float top = Rectangle.Top;
            float right = Rectangle.Right;
            float bottom = Rectangle.Bottom;

            switch (handleNumber)
            {

                case 1:  //左上
                    if (isSignal)
                    {
                        float deltaLeft = point.X - left;
                        float deltaTop = point.Y - top;


                        right -= deltaLeft;
                        bottom -= deltaTop;
                    }

                    left = point.X;
                    top = point.Y;
                    // Corner lock: the side that dominates the ratio is kept and the other is
                    // derived; a square takes the larger side for both. Example: 200x100 (scale 2)
                    // dragged to 300 wide by 120 high gives height 300 / 2 = 150, laid off from
                    // the fixed bottom-right corner.
                    if (IsShift)
                    {
                        // Dragging past the opposite corner, or to 1 pixel or less, abandons the
                        // move and leaves the rectangle as it was.
                        if (left >= right)
                        {
                            return;
                        }
                        if (top >= bottom)
                        {
                            return;
                        }
                        float width = right - left;
                        float height = bottom - top;

                        if (width <= 1 || height <= 1)
                            return;

                        if (scale > 1)
                            height = width / scale;
                        else if (scale < 1)
                            width = height * scale;
                        else if (width > height)
                            height = width;
                        else
                            width = height;
                        // Recomputed from the fixed right and bottom edges so the opposite corner
                        // does not move.
                        left = right - width;
                        top = bottom - height;
                    }

                    break;
                case 2:  //上  
                    if (isSignal)
                    {
                        float deltaTop = point.Y - top;
                        bottom -= deltaTop;
                    }
                    top = point.Y;
                    // Edge lock: height follows the drag and width is derived as height * scale
                    // around the old horizontal centre. Example: 200x100 dragged to 150 high gives
                    // width 300, so left and right sit 150 either side of the centre.
                    if (IsShift)
                    {
                        if (top >= bottom)
                        {
                            return;
                        }


                        float center = (right + left) / 2;
                        float width = 0;
                        float height = bottom - top;

                        if (height <= 1)
                            return;

                        width = height * scale;

                        left = center - width / 2;
                        right = center + width / 2;

                    }

                    break;
                case 3:  //右上
                    if (isSignal)
                    {
                        float deltaRight = point.X - right;
                        float deltaTop = point.Y - top;

                        left -= deltaRight;
                        bottom -= deltaTop;
                    }
                    right = point.X;
                    top = point.Y;

                    // Same corner rule as handle 1, anchored at the bottom-left corner.
                    if (IsShift)
                    {
                        if (left >= right)
                        {
                            return;
                        }
                        if (top >= bottom)
                        {
                            return;
                        }
                        float width = right - left;
                        float height = bottom - top;

                        if (width <= 1 || height <= 1)
                            return;

                        if (scale > 1)
                            height = width / scale;
                        else if (scale < 1)
                            width = height * scale;
                        else if (width > height)
                            height = width;
                        else
                            width = height;

                        right = left + width;
                        top = bottom - height;

                    }

                    break;
                case 4:   //右
                    if (isSignal)
                    {
                        float deltaRight = point.X - right;
                        left -= deltaRight;
                    }
                    right = point.X;
                    // Width follows the drag and height is derived as width / scale around the old
                    // vertical centre, so a 200x100 shape widened to 300 becomes 150 high.
                    if (IsShift)
                    {
                        if (left >= right)
                        {
                            return;
                        }
                        float center = (bottom + top) / 2;
                        float width = right - left;
                        float height = 0;

                        if (width <= 1)
                            return;

                        height = width / scale;

                        top = center - height / 2;
                        bottom = center + height / 2;
                    }

                    break;
                case 5:   //右下
                    if (isSignal)
                    {
                        float deltaRight = point.X - right;
                        float deltaBottom = point.Y - bottom;

                        left -= deltaRight;
                        top -= deltaBottom;
                    }
                    right = point.X;
                    bottom = point.Y;

                    // Anchored at the top-left corner; the derived side is laid off from left and
                    // top.
                    if (IsShift)
                    {
                        if (left >= right)
                        {
                            return;
                        }
                        if (top >= bottom)
                        {
                            return;
                        }
                        float width = right - left;
                        float height = bottom - top;

                        if (width <= 1 || height <= 1)
                            return;

                        if (scale > 1)
                            height = width / scale;
                        else if (scale < 1)
                            width = height * scale;
                        else if (width > height)
                            height = width;
                        else
                            width = height;

                        right = left + width;
                        bottom = top + height;
                    }

                    break;
                case 6:  //下
                    if (isSignal)
                    {
                        float deltaBottom = point.Y - bottom;
                        top -= deltaBottom;
                    }
                    bottom = point.Y;
                    // Same centring as handle 2, with the top edge fixed.
                    if (IsShift)
                    {
                        if (top >= bottom)
                        {
                            return;
                        }

                        float center = (right + left) / 2;
                        float width = 0;
                        float height = bottom - top;

                        if (height <= 1)
                            return;

                        width = height * scale;

                        left = center - width / 2;
                        right = center + width / 2;
                    }

                    break;
                case 7:  //左下
                    if (isSignal)
                    {
                        float deltaLeft = point.X - left;
                        float deltaBottom = point.Y - bottom;
                        right -= deltaLeft;
                        top -= deltaBottom;
                    }
                    left = point.X;
                    bottom = point.Y;

                    if (IsShift)
                    {
                        if (left >= right)
                        {
                            return;
                        }
                        if (top >= bottom)
                        {
                            return;
                        }
                        float width = right - left;
                        float height = bottom - top;

                        if (width <= 1 || height <= 1)
                            return;

                        if (scale > 1)
                            height = width / scale;
                        else if (scale < 1)
                            width = height * scale;
                        else if (width > height)
                            height = width;
                        else
                            width = height;   

                        left = right - width;
                        bottom = top + height;
                    }

                    break;
                case 8:  //左
                    if (isSignal)
                    {
                        float deltaLeft = point.X - left;
                        right -= deltaLeft;
                    }

                    left = point.X;
                    if (IsShift)
                    {

                        if (left >= right)
                        {
                            return;
                        }
                        float center = (bottom + top) / 2;
                        float width = right - left;
                        float height = 0;

                        if (width <= 1)
                            return;

                        height = width / scale;

                        top = center - height / 2;
                        bottom = center + height / 2;
                    }

                    break;
            }

            // Final guard for every handle, including free stretching, where dragging across the
            // opposite edge gives a negative size: nothing under 1 pixel is applied.
            if ((right - left < 1) || (bottom - top < 1))
            {
                return;
            }

            SetRectangle(left, top, right - left, bottom - top);

            // Rescales from the rectangle as stored after SetRectangle, so photo tracks the new
            // size.
            ResizeImage(Rectangle.Width , Rectangle.Height ); 
        }
        /// <summary>
        /// Scales the untouched source to the requested size, truncating fractions (150.7 becomes
        /// 150). The intermediate bitmap is cloned into photo and then disposed. Does nothing when
        /// there is no source.
        /// </summary>
        protected void ResizeImage(float width, float height)
        {
            if (_originalImage != null)
            {
                Image image = new Bitmap(_originalImage, (int)width, (int)height);
                photo = image.Clone() as Bitmap;
                image.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Fits bitmap inside a destWidth by destHeight canvas, keeping its aspect ratio, centred,
        /// with transparent padding; images already small enough keep their size. Note the argument
        /// order is height then width. On success the input bitmap is disposed, so callers must use
        /// only the returned image; if anything throws, the input is returned instead.
        /// </summary>
        public static Image ZoomImage(Image bitmap, int destHeight, int destWidth)
        {
            try
            {
                Image sourImage = bitmap;
                int width = 0, height = 0;
                //按比例缩放             
                int sourWidth = sourImage.Width;
                int sourHeight = sourImage.Height;
                if (sourHeight > destHeight || sourWidth > destWidth)
                {
                    // The cross-multiplied ratio test is true when the source is relatively wider
                    // than the canvas, so width is the limiting side. Example: 400x200 into
                    // 100x100 gives 40000 > 20000, so width 100 and height 100 * 200 / 400 = 50.
                    if ((sourWidth * destHeight) > (sourHeight * destWidth))
                    {
                        width = destWidth;
                        height = (destWidth * sourHeight) / sourWidth;
                    }
                    else
                    {
                        height = destHeight;
                        width = (sourWidth * destHeight) / sourHeight;
                    }
                }
                else
                {
                    width = sourWidth;
                    height = sourHeight;
                }
                Bitmap destBitmap = new Bitmap(destWidth, destHeight);
                Graphics g = Graphics.FromImage(destBitmap);
                g.Clear(Color.Transparent);
                //设置画布的描绘质量         
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                // The offsets centre the scaled image; in the example above it is drawn at (0,
                // 25).
                g.DrawImage(sourImage, new Rectangle((destWidth - width) / 2, (destHeight - height) / 2, width, height), 0, 0, sourImage.Width, sourImage.Height, GraphicsUnit.Pixel);
                g.Dispose();
                EncoderParameters encoderParams = new EncoderParameters();
                long[] quality = new long[1];
                quality[0] = 100;
                EncoderParameter encoderParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                encoderParams.Param[0] = encoderParam;

                sourImage.Dispose();
                return destBitmap;
            }
            catch
            {
                return bitmap;
            }
        }

        /// <summary>
        /// Writes one TB_UNIT_IMAGE row. It stores the unscaled source as PNG bytes rather than the
        /// resized photo, along with the rectangle truncated to whole pixels and TabIndex.
        /// _originalImage must be set, which the parameterless constructor alone does not do.
        /// </summary>
        public override void SaveToDataBase(DigSqlite msqlite)
        {
            GSQLiteCommand command = new GSQLiteCommand();
            MemoryStream ms = new MemoryStream();
            _originalImage.Save(ms, ImageFormat.Png);

            command.GCommandText = @"INSERT INTO TB_UNIT_IMAGE(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX, IMAGE) 
                                VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex, @photo);";

            command.ParametersAddWithValue("@PAGE_ID", pageid);
            command.ParametersAddWithValue("@x", (int)Rectangle.X);
            command.ParametersAddWithValue("@y", (int)Rectangle.Y);
            command.ParametersAddWithValue("@width", (int)Rectangle.Width);
            command.ParametersAddWithValue("@height", (int)Rectangle.Height);
            command.ParametersAddWithValue("@tabindex", TabIndex);
            command.ParametersAddWithValue("@photo", ms.ToArray());

            msqlite.InsertIntoSQLiteCmdList(command);
        }
    }
}
