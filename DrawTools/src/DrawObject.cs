using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Globalization;
using Code.Sqlite;
using Code;


namespace DrawTools
{
    /// <summary>
    /// MIC控件改变id的传递事件消息
    /// </summary>
    public class MicOldNewEventArgs : EventArgs
    {
        /// <summary>
        /// 改变前的ID
        /// </summary>
        public int oldId { get; set; }

        /// <summary>
        /// 改变后的Id
        /// </summary>
        public int newId { get; set; }
    }
    /// <summary>
    /// 画图形基类对象
    /// </summary>
    public abstract class DrawObject
    {

        public DrawArea ParentControl
        {
            get { return m_parentControl; }
            set { m_parentControl = value; }
        }

        #region 字段 Fields

        /// <summary>
        /// X轴坐标，单位－像素
        /// </summary>
        private float x;

        /// <summary>
        /// Y轴坐标，单位－像素
        /// </summary>
        private float y;

        /// <summary>
        /// 宽
        /// </summary>
        private float width;

        /// <summary>
        /// 高
        /// </summary>
        private float height;

        /// <summary>
        /// 大小
        /// </summary>
        private SizeF size;

        /// <summary>
        /// 当前对象属于哪个PPT
        /// </summary>
        private string m_pagename;

        /// <summary>
        /// 当前对象属于哪个PPT Id
        /// </summary>
        private int m_pageid;

        /// <summary>
        /// 当前对象在PPT页中的Tab索引
        /// </summary>
        private int m_tabindex;

        /// <summary>
        /// 关联的工具箱文本
        /// </summary>
        private string tipText;

        /// <summary>
        /// 被选中标志
        /// </summary>
        private bool selected;

        /// <summary>
        /// 当前对象的类型
        /// </summary>
        private string type;

        /// <summary>
        /// MIC 具体对象Id;
        /// </summary>
        private int micID;
        /// <summary>
        /// 颜色对象
        /// </summary>
        private Color color;

        /// <summary>
        /// 笔宽
        /// </summary>
        private int penWidth;
        /// <summary>
        /// Backing field for the ContextMenu property only. A subclass may keep its own separate
        /// menu field, as DrawImage does.
        /// </summary>
        private ContextMenuStrip contextMenu;

        /// <summary>
        /// 父控件，方便对自身的操作
        /// </summary>
        private DrawArea m_parentControl;

        /// <summary>
        /// 对象区域
        /// </summary>
        public RectangleF Rectangle;

        /// <summary>
        /// 当前对象ID号
        /// </summary>
        private int id;

        public double Zoom;

        /// <summary>
        /// One field backs both prejectivepot and GetPoint, so setting either one changes the
        /// other.
        /// </summary>
        private PointF point = PointF.Empty;

        /// <summary>
        /// Multiplies the handle size in GetHandleRectangle, and DrawPie applies it to its font and
        /// pen width.
        /// </summary>
        private float scaleVal = 1f;

        private int micFontSize = 12;
        #endregion

        #region 常量 Constants
        // This is used to serialize the color of the object

        private const string entryColor = "Color";

        // This is used to serialize the width of the object

        private const string entryPenWidth = "PenWidth";

        #endregion

        #region 静态 Statics

        /// <summary>
        /// 上一次使用的颜色
        /// </summary>
        private static Color lastUsedColor = Color.Black;

        /// <summary>
        /// 上一次使用的笔宽
        /// </summary>
        private static int lastUsedPenWidth = 1;
        #endregion

        /// <summary>
        /// The default ID is the object's hash code. Hash codes are not guaranteed unique, and
        /// LoadFromStream reassigns this value.
        /// </summary>
        public DrawObject()
        {
            id = GetHashCode();
        }

        #region 属性 Properties
        /// <summary>
        /// 关联的工具箱文本属性
        /// </summary>
        public string TipText
        {
            get { return tipText; }
            set { tipText = value; }
        }

        /// <summary>
        /// MIC颜色渲染对应的Id
        /// </summary>
        public int MicID
        {
            get { return micID; }
            set { micID = value; }
        }

        /// <summary>
        /// 对象的缩放因子
        /// </summary>
        public float ScaleVal
        {
            get { return scaleVal; }
            set { scaleVal = value; }
        }


        /// <summary>
        /// 当前对象所属的pageid;
        /// </summary>
        public int pageid
        {
            get { return m_pageid; }
            set { m_pageid = value; }
        }

        /// <summary>
        /// 当前对象所属的pagename;
        /// </summary>
        public string pagename
        {
            get { return m_pagename; }
            set { m_pagename = value; }
        }

        public int applyListWid { get; set; }

        /// <summary>
        /// 投影笔指的坐标点位置
        /// </summary>
        public PointF prejectivepot
        {
            get { return point; }
            set { point = value; }
        }

        /// <summary>
        /// 当前控件所在PPT的某一个页面的Tab索引值
        /// </summary>
        public int TabIndex
        {
            get { return m_tabindex; }
            set { m_tabindex = value; }
        }

        /// <summary>
        /// 上下文菜单
        /// </summary>
        virtual public ContextMenuStrip ContextMenu
        {
            get
            {
                return contextMenu;
            }
            set
            {
                contextMenu = value;
            }
        }

        /// <summary>
        /// 绘图对象的X坐标
        /// </summary>
        virtual public float X
        {
            // X, Y, Width and Height have their own fields. Nothing shown here reads them from or
            // writes them to Rectangle.
            get { return x; }
            set { x = value; }
        }

        /// <summary>
        /// 绘图对象的Y坐标
        /// </summary>
        virtual public float Y
        {
            get { return y; }
            set { y = value; }
        }

        /// <summary>
        /// 绘图对象的宽度值
        /// </summary>
        virtual public float Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// 绘图对象的高度
        /// </summary>
        virtual public float Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// 绘图对象的坐标
        /// </summary>
        virtual public PointF GetPoint
        {
            get { return point; }
            set { point = value; }
        }

        /// <summary>
        /// 绘图对象的尺寸
        /// </summary>
        virtual public SizeF GetSize
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// 对象是否被选中
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        /// <summary>
        /// 设置画笔的颜色值
        /// </summary>
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// 设置画笔的宽度
        /// </summary>
        public int PenWidth
        {
            get { return penWidth; }
            set
            {
                penWidth = value;
            }
        }

        /// <summary>
        /// 控件的类型
        /// </summary>
        virtual public string Type
        {
            get { return type; }
        }

        /// <summary>
        /// 控制点个数
        /// </summary>
        virtual public int HandleCount
        {
            // With zero handles the tracker methods draw nothing, so subclasses that can be
            // resized must override this.
            get { return 0; }
        }

        /// <summary>
        /// 当前对象ID属性
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 当前对象的字体大小
        /// </summary>
        public int FontSize
        {
            get { return micFontSize; }
            set
            {
                // Zero or negative sizes are clamped to 1, so 0 or -5 are stored as 1.
                if (value <= 0)
                {
                    micFontSize = 1;
                    return;
                }
                micFontSize = value;
            }
        }

        /// <summary>
        /// 上次使用的颜色
        /// </summary>
        public static Color LastUsedColor
        {
            get { return lastUsedColor; }
            set { lastUsedColor = value; }
        }

        /// <summary>
        /// 上次使用的笔宽
        /// </summary>
        public static int LastUsedPenWidth
        {
            get
            {
                return lastUsedPenWidth;
            }
            set
            {
                lastUsedPenWidth = value;
            }
        }

        #endregion

        #region 虚函数 Virtual methods

        /// <summary>
        /// 打开上下文菜单
        /// </summary>
        /// <param name="pos">菜单打开坐标点</param>
        virtual public void OpenContextMenu(bool isSignal, int permission, Point pos)
        {
        }

        /// <summary>
        /// 双击应该对部组件
        /// </summary>
        virtual public void OnDoubleClick()
        {
        }

        /// <summary>
        /// 重载绘图方法，绘制子类对象的图形
        /// </summary>
        /// <param name="g"></param>
        virtual public void Draw(Graphics g)
        {
        }

        /// <summary>
        /// 返回控制点的坐标
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <returns></returns>
        virtual public PointF GetHandle(int handleNumber)
        {
            return new PointF(0, 0);
        }

        /// <summary>
        /// 获取当前控制矩形区域
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <returns></returns>
        virtual public RectangleF GetHandleRectangle(int handleNumber)
        {
            PointF point = GetHandle(handleNumber);
            // A 6x6 square centred on the handle point and scaled by ScaleVal. Example: ScaleVal 2
            // gives 12x12, starting 6 units up and left of the point.
            return new RectangleF(point.X - 3 * scaleVal, point.Y - 3 * scaleVal, 6 * scaleVal, 6 * scaleVal);
        }

        /// <summary>
        /// 返回当前选择的控制矩形
        /// </summary>
        /// <param name="g"></param>
        virtual public void DrawTracker(Graphics g)
        {
            if (Selected)
            {
                SolidBrush brush = new SolidBrush(Color.LightBlue);

                // Draw the handle with each rectangle
                for (int i = 1; i <= HandleCount; i++)
                {
                    g.FillRectangle(brush, GetHandleRectangle(i));

                }
                brush.Dispose();
            }
        }

        /// <summary>
        /// Same as DrawTracker except for the dark blue brush, which marks this object apart from
        /// the other selected ones.
        /// </summary>
        virtual public void DrawFirstSelectedTracker(Graphics g)
        {
            if (!Selected)
            {
                return;
            }

            SolidBrush brush = new SolidBrush(Color.DarkBlue);

            // Draw the handle with each rectangle
            for (int i = 1; i <= HandleCount; i++)
            {
                g.FillRectangle(brush, GetHandleRectangle(i));
            }

            brush.Dispose();
        }
        /// <summary>
        /// 探索鼠标是否点击到该图形区域
        /// </summary>
        virtual public int HitTest(PointF point)
        {
            // The base class never reports a hit and always returns -1.
            return -1;
        }

        virtual protected bool PointInObject(PointF point)
        {
            return false;
        }

        /// <summary>
        /// 当前图形所具有的Cursor类型
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <returns></returns>
        virtual public Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.Default;
        }

        /// <summary>
        /// 画图矩阵是否与图形相交
        /// </summary>
        /// <param name="rectangle"></param>
        /// <returns></returns>
        virtual public bool IntersectsWith(RectangleF rectangle)
        {
            return false;
        }

        /// <summary>
        /// 鼠标移动控制时，图形跟随移动
        /// </summary>
        virtual public void Move(float deltaX, float deltaY)
        {
        }

        virtual public void MoveHandleTo(PointF point, int handleNumber)
        {
        }

        virtual public void Dump()
        {
            // Invariant culture keeps the trace text the same whatever the user's locale.
            Trace.WriteLine(GetType().Name);
            Trace.WriteLine("Selected = " + selected.ToString(CultureInfo.InvariantCulture) + " ID = " + id.ToString(CultureInfo.InvariantCulture));
        }

        virtual public void Normalize()
        {
        }

        /// <summary>
        /// 将绘图对象写入数据库
        /// </summary>
        /// <param name="msqlite"></param>
        virtual public void SaveToDataBase(DigSqlite msqlite)
        {
        }

        /// <summary>
        /// 从数据库中装载绘图对性
        /// </summary>
        virtual public void LoadFromDataBase(int id, string index)
        {
        }

        ///  <summary>
        ///  序列化Model对象为byte流，以便于文件存储
        ///  </summary>
        virtual public void SaveToStream(SerializationInfo info, int orderNumber)
        {
            // Keys are the entry name plus orderNumber, for example "Color3" and "PenWidth3". Each
            // object saved into the same info needs its own orderNumber, and LoadFromStream must
            // be given the same number. Colour is stored as a 32-bit ARGB integer.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryColor, orderNumber), Color.ToArgb());
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryPenWidth, orderNumber), PenWidth);
        }

        /// <summary>
        /// 可以装载自身Mode对象，序列化为流形式
        /// </summary>
        virtual public void LoadFromStream(SerializationInfo info, int orderNumber)
        {
            int colorARGB = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryColor, orderNumber));
            Color = System.Drawing.Color.FromArgb(colorARGB);
            PenWidth = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryPenWidth, orderNumber));
            // ID is not part of the stream, so a loaded object gets a new hash-based ID.
            id = GetHashCode();
        }

        /// <summary>
        /// 刷新语言包翻译世界
        /// </summary>
        virtual public void RefreshLanguage()
        {

        }

        /// <summary>
        /// 上下文菜单每次显示前都重新加载
        /// </summary>
        public abstract void InitContextMenu();

        /// <summary>
        /// 图形初始化方法
        /// </summary>
        protected void Initialize()
        {
            // New shapes start from the class-wide last-used colour and pen width.
            color = lastUsedColor;
            penWidth = LastUsedPenWidth;
        }

        /// <summary>
        /// 复制图形中公共属性字段
        /// </summary>
        /// <param name="drawObject"></param>
        protected void FillDrawObjectFields(DrawObject drawObject)
        {
            // Only the parent is copied. Selection, ID, colour and pen width are not.
            drawObject.ParentControl = ParentControl;
        }

        /// <summary>
        /// 复制图形中公共属性字段的一些属性，区别于上面的FillDrawObject，主要是为保证引用关系
        /// </summary>
        /// <param name="drawObject"> 要复制的图形 </param>
        /// <param name="copy"> bool值,无实际意义 </param>
        protected void FillDrawObjectFields(DrawObject drawObject, bool copy)
        {
            // Copies in the opposite direction from the other overload: selection, ID and parent
            // move from drawObject into this object. The menu rebuilt is drawObject's, not this
            // object's.
            selected = drawObject.selected;
            ID = drawObject.ID;
            ParentControl = drawObject.ParentControl;
            drawObject.InitContextMenu();

        }

        /// <summary>
        /// 克隆图形对象
        /// </summary>
        /// <returns></returns>
        public abstract DrawObject Clone();
        #endregion
    }
}
