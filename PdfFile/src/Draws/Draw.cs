/*
 * Base type for viewer annotations. Subclasses override Paint, hasHit and Move, while this class
 * holds the shared geometry fields, pen settings and selection flag. It also holds a lazily
 * created context menu whose only item deletes the selected annotations of the owning viewer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Code;

namespace PdfFile.Draws
{
    /// <summary>
    /// 合图控件上的批注基类。坐标是 pictureBox1 上的坐标；OldX/OldY 记录这些坐标对应的滚动位置，
    /// 控件重绘时按滚动和缩放的变化换算（见 ImageCombineViewer.RenderPages）。
    /// </summary>
    public class Draw
    {
        /// <summary>
        /// 曲线的点（Curve、Polygon）
        /// </summary>
        public List<Point> GetPointList { get; set; } = new List<Point>();
        /// <summary>
        /// 记录点时的滚动位置
        /// </summary>
        public int OldX;
        public int OldY;
        /// <summary>
        /// 矩形的位置和大小（MyRectangle）
        /// </summary>
        public Point RectanglePoint;
        public Size RectangleSize;
        /// <summary>
        /// Paint draws handles when set, and DrawList.DeleteSelect removes annotations that have it
        /// set.
        /// </summary>
        public bool Selected;
        /// <summary>
        /// 线的颜色和宽度
        /// </summary>
        public Color PenColor = Color.Black;
        /// <summary>
        /// Curve and MyRectangle also use it to widen their hit area.
        /// </summary>
        public int PenWidth = 1;
        /// <summary>
        /// 所在的合图控件（右键菜单删除时用）
        /// </summary>
        public ImageCombineViewer Viewer;

        /// <summary>
        /// Created on first request and reused, so each annotation has at most one menu.
        /// </summary>
        ContextMenuStrip contextMenu;

        /// <summary>
        /// 绘制批注，选中时画出控制点
        /// </summary>
        public virtual void Paint(Graphics g)
        {
        }

        /// <summary>
        /// 命中测试：-1 未命中，0 命中
        /// </summary>
        public virtual int hasHit(Point p)
        {
            // A base annotation is never hit.
            return -1;
        }

        /// <summary>
        /// 移动批注
        /// </summary>
        public virtual void Move(int dx, int dy)
        {
        }

        /// <summary>
        /// 选中时在点上画小方块
        /// </summary>
        protected void DrawTracker(Graphics g, IEnumerable<Point> points)
        {
            foreach (Point p in points)
            {
                // Each handle is a 7x7 square centred on the point, extending 3 pixels on each
                // side.
                g.FillRectangle(Brushes.Black, p.X - 3, p.Y - 3, 7, 7);
            }
        }

        /// <summary>
        /// 右键菜单（删除）；命令行登录（2）不显示菜单
        /// </summary>
        public void OpenContextMenu(Point p, int loginType)
        {
            if (contextMenu == null)
            {
                contextMenu = new ContextMenuStrip();
                // The delete item removes every selected annotation in Viewer, not just this one.
                // Viewer must be set before the item is clicked.
                contextMenu.Items.Add(LanguageHelper.get("pdf_draw_right_menu_delete"), null, (s, e) =>
                {
                    Viewer.DrawList.DeleteSelect();
                    Viewer.pictureBox1.Invalidate();
                });
            }
            // For this login type the menu is still created but not shown.
            if (loginType == (int)ELoginType.COMMAND_USER_LOGIN)
            {
                return;
            }
            contextMenu.Show(p);
        }
    }
}
