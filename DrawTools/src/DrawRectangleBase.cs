/*
 * Base shape whose whole geometry is one rectangle in screen pixels: the position and size
 * accessors, eight resize handles, hit testing, moving and normalizing all read or write that
 * rectangle. Subclasses reuse CreateButton to paint rounded buttons, FillClone to copy the shared
 * fields onto their own clones, and NewInsertCommand to start an SQLite insert carrying the common
 * page and geometry parameters.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Code.Sqlite;

namespace DrawTools
{
    /// <summary>
    /// 矩形图形基类：所有图形的几何数据都保存在 Rectangle（屏幕像素）里，
    /// X/Y/Width/Height/GetPoint/GetSize 都读写 Rectangle，DrawAreaDoc 每次重绘时按背景图重新定位。
    /// 自身也可作为与话筒绑定的代表照片使用（TB_UNIT_DYIMAGE）。
    /// </summary>
    public class DrawRectangleBase : DrawObject
    {
        /// <summary>
        /// 右键菜单（DrawSpeakGroup、DrawVotingAnalysis 等子类直接使用）
        /// </summary>
        protected ContextMenuStrip contextMenu = new ContextMenuStrip();

        /// <summary>
        /// 二级页面ID
        /// </summary>
        public int pageid_2;

        /// <summary>
        /// 显示的照片
        /// </summary>
        public Bitmap photo;

        /// <summary>
        /// 照片绑定的话筒ID
        /// </summary>
        public int micid;

        /// <summary>
        /// Parameterless constructor used by Clone; it leaves the rectangle empty and sets no
        /// parent.
        /// </summary>
        public DrawRectangleBase()
        {
        }

        /// <summary>
        /// 与话筒绑定的照片
        /// </summary>
        public DrawRectangleBase(int x, int y, int width, int height, DrawArea drawArea, Bitmap image)
        {
            ParentControl = drawArea;
            Rectangle = new RectangleF(x, y, width, height);
            photo = image;
            Initialize();
        }

        #region 几何属性，全部落在 Rectangle 上
        public override float X
        {
            get { return Rectangle.X; }
            set { Rectangle.X = value; }
        }

        public override float Y
        {
            get { return Rectangle.Y; }
            set { Rectangle.Y = value; }
        }

        /// <summary>
        /// Width and Height can be negative while a handle is being dragged; these accessors return
        /// the raw values, not normalized ones.
        /// </summary>
        public override float Width
        {
            get { return Rectangle.Width; }
            set { Rectangle.Width = value; }
        }

        public override float Height
        {
            get { return Rectangle.Height; }
            set { Rectangle.Height = value; }
        }

        public override PointF GetPoint
        {
            get { return Rectangle.Location; }
            set { Rectangle.Location = value; }
        }

        public override SizeF GetSize
        {
            get { return Rectangle.Size; }
            set { Rectangle.Size = value; }
        }

        public override int HandleCount
        {
            get { return 8; }
        }
        #endregion

        /// <summary>
        /// 宽高为负时换算成左上角加正宽高
        /// </summary>
        public static RectangleF GetNormalizedRectangle(RectangleF r)
        {
            // Example: X 10 with width -4 gives Left 10 and Right 6, so the result starts at 6
            // with width 4; a rectangle that is already positive comes back unchanged.
            float x1 = Math.Min(r.Left, r.Right);
            float y1 = Math.Min(r.Top, r.Bottom);
            return new RectangleF(x1, y1, Math.Abs(r.Width), Math.Abs(r.Height));
        }

        protected void SetRectangle(float x, float y, float width, float height)
        {
            Rectangle = new RectangleF(x, y, width, height);
        }

        /// <summary>
        /// 画一个铺满 Rectangle 的圆角按钮，文字居中，字号随 ScaleVal 缩放
        /// </summary>
        protected void CreateButton(Graphics g, float a, Brush foreBrush, Pen pen, Brush backBrush, string text)
        {
            RectangleF rect = GetNormalizedRectangle(Rectangle);
            // Corner radius and font size both scale with ScaleVal, which must be positive because
            // Font rejects a non-positive size.
            using (GraphicsPath path = ColorPaint.GetRoundRectangle(rect, 10 * ScaleVal))
            using (Font font = new Font("Arial", a * ScaleVal, FontStyle.Regular))
            using (StringFormat sf = new StringFormat())
            {
                g.FillPath(backBrush, path);
                g.DrawPath(pen, path);
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // Drawn last so it sits above the fill and border, and laid out inside the
                // normalized rectangle.
                g.DrawString(text, font, foreBrush, rect, sf);
            }
        }

        /// <summary>
        /// 绘制照片；没有照片时只画边框
        /// </summary>
        public override void Draw(Graphics g)
        {
            // Normalizing first lets a shape with a negative size still draw in the right place.
            RectangleF rect = GetNormalizedRectangle(Rectangle);
            if (photo != null)
            {
                g.DrawImage(photo, rect);
            }
            else
            {
                g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width, rect.Height);
            }
        }

        /// <summary>
        /// 控制点：1 左上，2 上，3 右上，4 右，5 右下，6 下，7 左下，8 左
        /// </summary>
        public override PointF GetHandle(int handleNumber)
        {
            float xCenter = Rectangle.X + Rectangle.Width / 2;
            float yCenter = Rectangle.Y + Rectangle.Height / 2;
            float x = Rectangle.X;
            float y = Rectangle.Y;

            // Handle 1, and any number outside 2 to 8, falls through to the top-left corner.
            switch (handleNumber)
            {
                case 2:
                    x = xCenter;
                    break;
                case 3:
                    x = Rectangle.Right;
                    break;
                case 4:
                    x = Rectangle.Right;
                    y = yCenter;
                    break;
                case 5:
                    x = Rectangle.Right;
                    y = Rectangle.Bottom;
                    break;
                case 6:
                    x = xCenter;
                    y = Rectangle.Bottom;
                    break;
                case 7:
                    y = Rectangle.Bottom;
                    break;
                case 8:
                    y = yCenter;
                    break;
            }
            return new PointF(x, y);
        }

        /// <summary>
        /// -1 未命中，0 命中图形本身，1..8 命中控制点（仅选中时）
        /// </summary>
        public override int HitTest(PointF point)
        {
            // Handles are tested before the body, in order 1 to 8, so on a small shape whose
            // handle squares overlap, the lower number wins.
            if (Selected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                        return i;
                }
            }

            if (PointInObject(point))
                return 0;

            return -1;
        }

        protected override bool PointInObject(PointF point)
        {
            // RectangleF.Contains excludes the right and bottom edges, so a point exactly on them
            // misses.
            return GetNormalizedRectangle(Rectangle).Contains(point);
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                case 5:
                    return Cursors.SizeNWSE;
                case 2:
                case 6:
                    return Cursors.SizeNS;
                case 3:
                case 7:
                    return Cursors.SizeNESW;
                case 4:
                case 8:
                    return Cursors.SizeWE;
                default:
                    return Cursors.Default;
            }
        }

        public override bool IntersectsWith(RectangleF rectangle)
        {
            return GetNormalizedRectangle(Rectangle).IntersectsWith(rectangle);
        }

        public override void Move(float deltaX, float deltaY)
        {
            // Only the position changes; the size, including any negative width, stays as it is.
            Rectangle.X += deltaX;
            Rectangle.Y += deltaY;
        }

        /// <summary>
        /// 拖动控制点改变大小，对边保持不动
        /// </summary>
        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            // Edges are taken from the raw rectangle, so each case replaces one or two edges and
            // keeps the opposite ones fixed.
            float left = Rectangle.Left;
            float top = Rectangle.Top;
            float right = Rectangle.Right;
            float bottom = Rectangle.Bottom;

            switch (handleNumber)
            {
                case 1:
                    left = point.X;
                    top = point.Y;
                    break;
                case 2:
                    top = point.Y;
                    break;
                case 3:
                    right = point.X;
                    top = point.Y;
                    break;
                case 4:
                    right = point.X;
                    break;
                case 5:
                    right = point.X;
                    bottom = point.Y;
                    break;
                case 6:
                    bottom = point.Y;
                    break;
                case 7:
                    left = point.X;
                    bottom = point.Y;
                    break;
                case 8:
                    left = point.X;
                    break;
            }

            // Dragging past the opposite edge gives a negative size: from (0,0,100,50), moving
            // handle 4 to X -20 sets width -120, which Normalize later turns into (-20,0,120,50).
            SetRectangle(left, top, right - left, bottom - top);
        }

        public override void Normalize()
        {
            Rectangle = GetNormalizedRectangle(Rectangle);
        }

        /// <summary>
        /// 照片本身没有菜单项；子类在这里建立自己的菜单
        /// </summary>
        public override void InitContextMenu()
        {
            contextMenu.Items.Clear();
        }

        /// <summary>
        /// 每次打开前重建菜单，有菜单项时才显示；查看权限(2)不显示
        /// </summary>
        public override void OpenContextMenu(bool isMultiSelect, int permission, Point pos)
        {
            // The menu is rebuilt before the permission check, so it reflects the current state
            // even when it is not shown; the base class leaves it empty, so nothing opens.
            InitContextMenu();
            if (permission == (int)Code.ELoginType.COMMAND_USER_LOGIN)
                return;
            if (contextMenu.Items.Count > 0)
                contextMenu.Show(pos);
        }

        public override DrawObject Clone()
        {
            return FillClone(new DrawRectangleBase());
        }

        /// <summary>
        /// 把本类的字段复制到子类新建的克隆对象上
        /// </summary>
        protected DrawObject FillClone(DrawRectangleBase clone)
        {
            // RectangleF is a struct, so the clone gets its own copy, while the Bitmap reference
            // is shared and both objects draw the same image.
            clone.Rectangle = Rectangle;
            clone.photo = photo;
            clone.micid = micid;
            clone.pageid = pageid;
            clone.prejectivepot = prejectivepot;
            // Subclasses set their own fields on the new object before passing it here, then
            // return the result.
            FillDrawObjectFields(clone);
            return clone;
        }

        /// <summary>
        /// 保存照片与话筒的绑定；照片本身在 TB_PERSON_IMG 中
        /// </summary>
        public override void SaveToDataBase(DigSqlite msqlite)
        {
            GSQLiteCommand cmd = NewInsertCommand(@"INSERT INTO TB_UNIT_DYIMAGE(PAGE_ID,X,Y,WIDTH,HEIGHT,TAB_INDEX,MICID) 
                   VALUES (@PAGE_ID, @x, @y, @width, @height, @tabindex, @micid);");
            cmd.ParametersAddWithValue("@micid", micid);
            // The command is only queued in msqlite here; subclasses with other tables override
            // this method and reuse NewInsertCommand.
            msqlite.InsertIntoSQLiteCmdList(cmd);
        }

        /// <summary>
        /// 插入命令，已带上共同的参数 @PAGE_ID、@x、@y、@width、@height、@tabindex
        /// </summary>
        protected GSQLiteCommand NewInsertCommand(string sql)
        {
            GSQLiteCommand cmd = new GSQLiteCommand();
            cmd.GCommandText = sql;
            cmd.ParametersAddWithValue("@PAGE_ID", pageid);
            // Coordinates are truncated to whole pixels, so X 10.7 is stored as 10; the SQL text
            // must name all six parameters added here.
            cmd.ParametersAddWithValue("@x", (int)Rectangle.X);
            cmd.ParametersAddWithValue("@y", (int)Rectangle.Y);
            cmd.ParametersAddWithValue("@width", (int)Rectangle.Width);
            cmd.ParametersAddWithValue("@height", (int)Rectangle.Height);
            cmd.ParametersAddWithValue("@tabindex", TabIndex);
            return cmd;
        }
    }
}
