/*
 * Holds a page's shapes in one list with index 0 on top, and implements the editing operations
 * that act on shapes whose Selected flag is set: spacing, equal distribution, alignment, arcs,
 * same size, layer order, smart copy and paste. It also creates circles and grids of units
 * numbered after the page's highest MicID, searches units and scrolls to them, and queues every
 * shape for saving. The arranging methods share the Pos, Len, Center and SetPos helpers so one
 * body serves both axes, and they return false when too few shapes are selected to act on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Code.Sqlite;

namespace DrawTools
{
    /// <summary>
    /// 一个页面上的全部图形。下标0是最上层（最后加入的）图形，绘制时从最后一个画到第0个。
    /// 选中图形中的第一个（下标最小的）是"同样大小"的参照图形，用深蓝色控制点标出。
    /// </summary>
    public class GraphicsList
    {
        private List<DrawObject> graphicsList = new List<DrawObject>();

        /// <summary>
        /// 增加/减少间隔时每次改变的像素（100%缩放时）
        /// </summary>
        private const float spaceStep = 5f;

        /// <summary>
        /// 表格复制时新图形与原图形的间隔（100%缩放时）
        /// </summary>
        private const float smartCopyGap = 10f;

        public DrawObject this[int index]
        {
            get { return graphicsList[index]; }
            set { graphicsList[index] = value; }
        }

        public int Count
        {
            get { return graphicsList.Count; }
        }

        public int SelectionCount
        {
            get { return graphicsList.Count(o => o.Selected); }
        }

        /// <summary>
        /// 选中的图形（按列表顺序的快照，遍历时可以增删列表）
        /// </summary>
        public IEnumerable<DrawObject> Selection
        {
            get { return GetSelectedList(); }
        }

        public List<DrawObject> GetSelectedList()
        {
            return graphicsList.Where(o => o.Selected).ToList();
        }

        /// <summary>
        /// 新图形放在最上层（下标0）
        /// </summary>
        public void Add(DrawObject obj)
        {
            // Inserting at the front shifts every existing shape down one index, which
            // DeleteLastAddedObject relies on to find the newest shape at 0.
            graphicsList.Insert(0, obj);
        }

        public void RemoveAt(int index)
        {
            graphicsList.RemoveAt(index);
        }

        public void UnselectAll()
        {
            foreach (DrawObject o in graphicsList)
                o.Selected = false;
        }

        public void SelectAll()
        {
            foreach (DrawObject o in graphicsList)
                o.Selected = true;
        }

        public bool DeleteSelection()
        {
            return graphicsList.RemoveAll(o => o.Selected) > 0;
        }

        public void DeleteLastAddedObject()
        {
            // Index 0 holds the newest shape only as long as no reordering, such as
            // MoveSelectionToFront, has run since it was added.
            if (graphicsList.Count > 0)
                graphicsList.RemoveAt(0);
        }

        /// <summary>
        /// 画出 list 中的图形（从底层到顶层）。只有画本列表时才画选中控制点，
        /// 投影窗口传入自己的克隆列表，不带控制点。
        /// </summary>
        public void Draw(Graphics g, GraphicsList list)
        {
            // The reference shape is the selected one with the lowest index, that is, the topmost;
            // it is looked up once before the loop.
            DrawObject first = list == this ? GetSelectedList().FirstOrDefault() : null;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                DrawObject o = list[i];
                o.Draw(g);
                if (list != this)
                    continue;
                if (o == first)
                    o.DrawFirstSelectedTracker(g);
                else
                    o.DrawTracker(g);
            }
        }

        #region 间隔
        public bool AddHSpaceSelection()
        {
            return ChangeSpace(true, spaceStep);
        }

        public bool AddVSpaceSelection()
        {
            return ChangeSpace(false, spaceStep);
        }

        public bool ReduceHSpaceSelection()
        {
            return ChangeSpace(true, -spaceStep);
        }

        public bool ReduceVSpaceSelection()
        {
            return ChangeSpace(false, -spaceStep);
        }

        /// <summary>
        /// 按位置排序后，第一个图形不动，其余图形之间的间隙各增加（减少）step×缩放；
        /// 减少时间隙最小到0，已重叠的不再减少。
        /// </summary>
        private bool ChangeSpace(bool horizontal, float step)
        {
            List<DrawObject> items = SortedSelection(horizontal);
            if (items.Count < 2)
                return false;

            // The step is converted to screen pixels using only the first shape's ScaleVal: 5 at
            // ScaleVal 2 becomes 10.
            step *= items[0].ScaleVal;
            bool changed = false;
            // Both the old and the new end of the previous shape are tracked, so each gap is
            // measured on the old layout while positions build on the new one. Example with step
            // 5: shapes at X 0, 60 and 130, each 50 wide, have gaps 10 and 20; they move to 0, 65
            // and 140, with gaps 15 and 25.
            float prevOldEnd = Pos(items[0], horizontal) + Len(items[0], horizontal);
            float prevNewEnd = prevOldEnd;
            for (int i = 1; i < items.Count; i++)
            {
                float oldPos = Pos(items[i], horizontal);
                float gap = oldPos - prevOldEnd;
                float newGap = gap + step;
                if (step < 0 && newGap < 0)
                    newGap = Math.Min(gap, 0);
                float newPos = prevNewEnd + newGap;
                prevOldEnd = oldPos + Len(items[i], horizontal);
                prevNewEnd = newPos + Len(items[i], horizontal);
                if (newPos != oldPos)
                {
                    SetPos(items[i], horizontal, newPos);
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// 水平等分：最左和最右的图形不动。
        /// sort：先按X排序（否则按列表顺序）；byEdges：各图形之间的空隙相等，否则左边缘的间距相等。
        /// </summary>
        public bool EqualHSpaceSelection(bool sort, bool byEdges)
        {
            return EqualSpace(true, sort, byEdges);
        }

        /// <summary>
        /// 垂直等分，参数同 EqualHSpaceSelection
        /// </summary>
        public bool EqualVSpaceSelection(bool sort, bool byEdges)
        {
            return EqualSpace(false, sort, byEdges);
        }

        private bool EqualSpace(bool horizontal, bool sort, bool byEdges)
        {
            // Without sorting, the first and last items are the topmost and bottommost selected
            // shapes in layer order, which need not be the outermost on screen.
            List<DrawObject> items = sort ? SortedSelection(horizontal) : GetSelectedList();
            int n = items.Count;
            if (n < 3)
                return false;

            float start = Pos(items[0], horizontal);
            if (byEdges)
            {
                float total = items.Sum(o => Len(o, horizontal));
                float end = Pos(items[n - 1], horizontal) + Len(items[n - 1], horizontal);
                // Example: shapes at X 0, 30 and 100 with widths 20, 40 and 20 have total 80 and
                // end 120, so gap is (120 - 0 - 80) / 2 = 20 and they land at 0, 40 and 100; a
                // negative gap makes them overlap.
                float gap = (end - start - total) / (n - 1);
                float p = start;
                // Every shape is set here, but the first lands on start and the last on end minus
                // its width, so both keep their places.
                foreach (DrawObject o in items)
                {
                    SetPos(o, horizontal, p);
                    p += Len(o, horizontal) + gap;
                }
            }
            else
            {
                // Left or top edges are spread evenly: with ends at 0 and 100 and three shapes,
                // the middle one goes to 50.
                float step = (Pos(items[n - 1], horizontal) - start) / (n - 1);
                for (int i = 1; i < n - 1; i++)
                    SetPos(items[i], horizontal, start + i * step);
            }
            return true;
        }
        #endregion

        #region 对齐
        /// <summary>
        /// 排成一行：所有选中图形的Y取最左边图形的Y
        /// </summary>
        public bool AlignSelection()
        {
            return AlignTo(true);
        }

        /// <summary>
        /// 排成一列：所有选中图形的X取最上边图形的X
        /// </summary>
        public bool ValignSelection()
        {
            return AlignTo(false);
        }

        /// <summary>
        /// row 为 true 时按最左边的图形对齐Y，否则按最上边的图形对齐X
        /// </summary>
        private bool AlignTo(bool row)
        {
            // Sorting along the row axis picks the leftmost shape, or the topmost for a column, as
            // the reference; equal positions keep their list order because OrderBy is stable.
            List<DrawObject> items = SortedSelection(row);
            if (items.Count < 2)
                return false;
            // Pos with !row reads the other axis, so a row aligns Y and a column aligns X.
            float value = Pos(items[0], !row);
            bool changed = false;
            foreach (DrawObject o in items)
            {
                if (Pos(o, !row) != value)
                {
                    SetPos(o, !row, value);
                    changed = true;
                }
            }
            return changed;
        }
        #endregion

        #region 弧形
        /// <summary>
        /// 弧形排列：1、2 把一行弯成弧（1 中间向上，2 中间向下），3、4 把一列弯成弧（3 中间向左，4 中间向右）。
        /// 两端的图形不动，中间的图形沿抛物线偏离两端的连线，弧高 = a × 两端距离 / 4。
        /// 每次都从两端重新计算，所以反复调用只改变弧度，不会累加。
        /// </summary>
        public bool Arc(int flag, float a)
        {
            bool horizontal;
            if (flag == 1 || flag == 2)
                horizontal = true;
            else if (flag == 3 || flag == 4)
                horizontal = false;
            else
                return false;

            // Shapes are sorted by left or top edge; if the end shapes' centers are not in
            // increasing order, the span check below stops the operation.
            List<DrawObject> items = SortedSelection(horizontal);
            int n = items.Count;
            if (n < 3)
                return false;

            DrawObject first = items[0];
            DrawObject last = items[n - 1];
            float a0 = Center(first, horizontal);
            float a1 = Center(last, horizontal);
            float span = a1 - a0;
            if (span <= 0)
                return false;

            float half = span / 2;
            float middle = a0 + half;
            // Worked example for a row with a = 1: end centers at X 0 and 400, with both tops at Y
            // 100, give span 400, half 200 and sagitta 100.
            float sagitta = a * span / 4;
            float b0 = Pos(first, !horizontal);
            float b1 = Pos(last, !horizontal);
            for (int i = 1; i < n - 1; i++)
            {
                float t = Center(items[i], horizontal);
                // The baseline interpolates linearly between the two end tops at this shape's
                // center, so ends at different heights give a tilted chord.
                float baseLine = b0 + (b1 - b0) * (t - a0) / span;
                float u = (t - middle) / half;
                // Continuing the example, a shape centered at X 200 has u 0 and moves to Y 0; one
                // centered at 100 has u -0.5 and moves to 100 - 100 × 0.75 = 25. Only the axis
                // across the row changes.
                SetPos(items[i], !horizontal, baseLine - sagitta * (1 - u * u));
            }
            return true;
        }
        #endregion

        /// <summary>
        /// 同样大小：选中图形都取参照图形（第一个选中的）的宽高
        /// </summary>
        public bool ReSize()
        {
            // Items are in list order, so the reference is the topmost selected shape, the same
            // one Draw marks with the first-selected tracker.
            List<DrawObject> items = GetSelectedList();
            if (items.Count < 2)
                return false;
            SizeF size = items[0].GetSize;
            bool changed = false;
            foreach (DrawObject o in items)
            {
                if (o.GetSize != size)
                {
                    o.GetSize = size;
                    changed = true;
                }
            }
            return changed;
        }

        #region 层次
        public bool MoveSelectionToFront()
        {
            List<DrawObject> selected = GetSelectedList();
            if (selected.Count == 0)
                return false;
            // Removing the shapes and reinserting the snapshot keeps the selected shapes' relative
            // order; only their block moves to the top.
            graphicsList.RemoveAll(o => o.Selected);
            graphicsList.InsertRange(0, selected);
            return true;
        }

        public bool MoveSelectionToBack()
        {
            List<DrawObject> selected = GetSelectedList();
            if (selected.Count == 0)
                return false;
            graphicsList.RemoveAll(o => o.Selected);
            // Appending puts the block at the bottom of the drawing order, again in its original
            // relative order.
            graphicsList.AddRange(selected);
            return true;
        }
        #endregion

        #region 复制粘贴
        /// <summary>
        /// 表格复制：在参照图形右边紧挨着放一个它的复制品，并只选中复制品，
        /// 再按一次就接着往右复制一个。
        /// </summary>
        public bool SmartCopySelection(DrawArea drawArea)
        {
            DrawObject source = GetSelectedList().FirstOrDefault();
            if (source == null)
                return false;

            // The copy becomes the only selected shape and is inserted at index 0, so the next
            // call copies it and the chain continues rightwards.
            DrawObject copy = source.Clone();
            copy.ParentControl = drawArea;
            copy.pageid = source.pageid;
            copy.pagename = source.pagename;
            copy.ScaleVal = source.ScaleVal;
            // Example: a source at X 100, width 80 and ScaleVal 1.5 puts the copy at 100 + 80 + 15
            // = 195, with the same Y and size.
            copy.GetPoint = new PointF(source.X + source.Width + smartCopyGap * source.ScaleVal, source.Y);
            copy.GetSize = source.GetSize;
            UnselectAll();
            copy.Selected = true;
            Add(copy);
            return true;
        }

        /// <summary>
        /// 粘贴复制的图形（每次都粘贴新的克隆），粘贴后只选中它们。
        /// b 为 true 时把这组图形的左上角放到 ptPaste，并按复制时的缩放（Zoom）与当前缩放之比换算大小；
        /// b 为 false（复制整页）时位置和大小原样保留。
        /// </summary>
        public bool PasteSelection(Point ptPaste, List<DrawObject> cloneList, DrawArea drawArea, bool b = true)
        {
            if (cloneList == null || cloneList.Count == 0)
                return false;

            UnselectAll();
            // The union of all normalized rectangles gives the group's top-left corner, from which
            // each shape keeps its offset; the empty case is excluded above because Aggregate
            // without a seed throws on an empty sequence.
            RectangleF bounds = cloneList.Select(o => DrawRectangleBase.GetNormalizedRectangle(o.Rectangle))
                                         .Aggregate(RectangleF.Union);
            double zoom = drawArea.drawAreaDoc.Zoom;

            // 倒序加入，使粘贴后的上下层次与复制时一致
            for (int i = cloneList.Count - 1; i >= 0; i--)
            {
                DrawObject clone = cloneList[i];
                DrawObject o = clone.Clone();
                if (b)
                {
                    // Example: copied at zoom 100 and pasted at 200 gives scale 2, so a shape 20
                    // right of the group's left edge lands 40 right of ptPaste with double width;
                    // a clone whose recorded zoom is 0 or less keeps its size.
                    float scale = clone.Zoom > 0 ? (float)(zoom / clone.Zoom) : 1f;
                    o.GetPoint = new PointF(ptPaste.X + (clone.X - bounds.X) * scale, ptPaste.Y + (clone.Y - bounds.Y) * scale);
                    o.GetSize = new SizeF(clone.Width * scale, clone.Height * scale);
                    o.ScaleVal = (float)zoom / 100f;
                }
                // Add inserts at index 0, so adding from the end leaves cloneList[0] on top.
                AddSelected(o, drawArea);
            }
            return true;
        }

        /// <summary>
        /// 把新图形作为选中图形加到最上层，归属 drawArea 的页面
        /// </summary>
        private void AddSelected(DrawObject o, DrawArea drawArea)
        {
            o.ParentControl = drawArea;
            // Without an owning page, the shape keeps the page ID and name it already had.
            if (drawArea.Owner != null)
            {
                o.pageid = drawArea.Owner.PageId;
                o.pagename = drawArea.Owner.TitleName;
            }
            o.Selected = true;
            Add(o);
        }
        #endregion

        #region 创建单位
        /// <summary>
        /// 在圆心 center、半径 r 的圆周上均匀放 unitCount 个单位（从正上方顺时针），
        /// 编号接在本页已有最大编号之后，创建后只选中这些单位。
        /// </summary>
        public void CreateUinitEclipse(Point center, int r, int unitCount, DrawArea drawArea)
        {
            UnselectAll();
            // With no units on the page, MaxMicID returns 0 and numbering starts at 1; with units
            // up to 12, four new ones get 13 to 16.
            int micId = MaxMicID();
            for (int i = 0; i < unitCount; i++)
            {
                // Screen Y grows downward, so starting at -π/2 puts the first unit above the
                // center and increasing angles run clockwise. With four units, radius 100 and
                // center (500,500), the points are (500,400), (600,500), (500,600) and (400,500);
                // each seat is then centered on its point.
                double angle = 2 * Math.PI * i / unitCount - Math.PI / 2;
                PointF pt = new PointF((float)(center.X + r * Math.Cos(angle)), (float)(center.Y + r * Math.Sin(angle)));
                DrawRectangle seat = NewSeat(drawArea, ++micId);
                seat.GetPoint = new PointF(pt.X - seat.Width / 2, pt.Y - seat.Height / 2);
            }
        }

        /// <summary>
        /// 从 ptStart 开始按 row 行 column 列放单位，hSpace/vSpace 是相邻单位之间的空隙，
        /// 按行编号，接在本页已有最大编号之后，创建后只选中这些单位。
        /// </summary>
        public void CreateUnitMatrix(Point ptStart, int row, int column, int vSpace, int hSpace, DrawArea drawArea)
        {
            UnselectAll();
            int micId = MaxMicID();
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < column; j++)
                {
                    DrawRectangle seat = NewSeat(drawArea, ++micId);
                    // Seat size follows the zoom but the spacing does not: column j starts at
                    // ptStart.X + j × (width + hSpace), with hSpace in raw pixels.
                    seat.GetPoint = new PointF(ptStart.X + j * (seat.Width + hSpace), ptStart.Y + i * (seat.Height + vSpace));
                }
            }
        }

        /// <summary>
        /// 新建一个选中的单位，大小按当前缩放，归属当前页面
        /// </summary>
        private DrawRectangle NewSeat(DrawArea drawArea, int micId)
        {
            DrawRectangle seat = new DrawRectangle(0, 0, drawArea);
            // Zoom is a percentage, so 150 scales the seat's default size by 1.5 and sets ScaleVal
            // to match.
            float z = (float)drawArea.drawAreaDoc.Zoom / 100f;
            seat.GetSize = new SizeF(seat.Width * z, seat.Height * z);
            seat.ScaleVal = z;
            seat.MicID = micId;
            AddSelected(seat, drawArea);
            return seat;
        }

        private int MaxMicID()
        {
            return graphicsList.OfType<DrawRectangle>().Select(o => o.MicID).DefaultIfEmpty(0).Max();
        }
        #endregion

        /// <summary>
        /// 查找单位并选中，找到的第一个不在窗口内时滚动到窗口中间。
        /// match：0 按单位编号（完全相同），1 按姓名（包含 word）。
        /// </summary>
        public bool SearchUnit(string word, int match, DrawAreaDoc doc)
        {
            UnselectAll();
            DrawRectangle found = null;
            foreach (DrawRectangle seat in graphicsList.OfType<DrawRectangle>())
            {
                // Number search trims the word and compares text exactly, so " 12 " finds unit 12
                // but "012" does not; name search is case-sensitive and an empty word matches
                // nothing.
                bool hit = match == 0 ? seat.MicID.ToString() == word.Trim()
                                      : !string.IsNullOrEmpty(word) && seat.personName.Contains(word);
                if (hit)
                {
                    seat.Selected = true;
                    // Every match is selected, but only the first in list order, the topmost,
                    // decides the scrolling.
                    if (found == null)
                        found = seat;
                }
            }
            if (found == null)
                return false;

            DrawArea area = doc.drawArea;
            // The rounded rectangle must lie fully inside the client area, so a partly visible
            // unit also triggers scrolling.
            if (!area.ClientRectangle.Contains(System.Drawing.Rectangle.Round(found.Rectangle)))
            {
                Rectangle bb = doc.drawing.BoundingBox;
                // 滚动条的值为 0..100，对应图片当前大小的 1/101
                int v = ThumbValue(found.Y + found.Height / 2 - bb.Y - area.Height / 2, doc.CurrentSize.Height);
                int h = ThumbValue(found.X + found.Width / 2 - bb.X - area.Width / 2, doc.CurrentSize.Width);
                doc.OnVertScrool(v);
                doc.OnHorizScroll(h);
            }
            return true;
        }

        private static int ThumbValue(float offset, int size)
        {
            if (size <= 0)
                return 0;
            // Example: an offset of 500 on an image 1010 wide gives 500 × 101 / 1010 = 50; results
            // are clamped to 0 through 100, and a non-positive size gives 0.
            return Math.Max(0, Math.Min(100, (int)Math.Round(offset * 101 / size)));
        }

        /// <summary>
        /// 调入位置：没有任何地方保存或调用命名的位置表
        /// </summary>
        public void SetGraphics(DrawArea drawArea, string lstname)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 把全部图形写入数据库（只是加入 msqlite 的命令列表），坐标是当前画布像素（页面同时保存背景图的位置和缩放）。
        /// 从后往前保存，加载时逐个 Add 后同一类图形的上下层次不变。
        /// 加载时为每个单位生成的姓名标签（ID 为 "998001"+单位编号 的文字）不保存，否则每次加载都会多一份。
        /// </summary>
        public void SaveAllToSqlite(DigSqlite msqlite)
        {
            // Label IDs are collected from all units first, so a matching DrawText is skipped
            // wherever it sits in the list; unit 7's label has ID 9980017.
            HashSet<string> labelIds = new HashSet<string>(graphicsList.OfType<DrawRectangle>().Select(o => "998001" + o.MicID));
            for (int i = graphicsList.Count - 1; i >= 0; i--)
            {
                DrawObject o = graphicsList[i];
                if (o is DrawText && labelIds.Contains(o.ID.ToString()))
                    continue;
                o.SaveToDataBase(msqlite);
            }
        }

        /// <summary>
        /// 方向键移动后，把图形限制在背景图范围内
        /// </summary>
        public void isOutSide(DrawObject item, DrawArea drawArea)
        {
            // Right and bottom are clamped before left and top, so a shape larger than the image
            // ends at the left or top edge: a shape 150 wide in a box from 0 to 100 first goes to
            // X -50, then to 0.
            Rectangle bb = drawArea.drawAreaDoc.drawing.BoundingBox;
            if (item.X + item.Width > bb.Right)
                item.X = bb.Right - item.Width;
            if (item.Y + item.Height > bb.Bottom)
                item.Y = bb.Bottom - item.Height;
            if (item.X < bb.Left)
                item.X = bb.Left;
            if (item.Y < bb.Top)
                item.Y = bb.Top;
        }

        #region 排列用的坐标
        private List<DrawObject> SortedSelection(bool horizontal)
        {
            return GetSelectedList().OrderBy(o => Pos(o, horizontal)).ToList();
        }

        private static float Pos(DrawObject o, bool horizontal)
        {
            return horizontal ? o.X : o.Y;
        }

        private static float Len(DrawObject o, bool horizontal)
        {
            return horizontal ? o.Width : o.Height;
        }

        private static float Center(DrawObject o, bool horizontal)
        {
            return Pos(o, horizontal) + Len(o, horizontal) / 2;
        }

        private static void SetPos(DrawObject o, bool horizontal, float value)
        {
            if (horizontal)
                o.X = value;
            else
                o.Y = value;
        }
        #endregion
    }
}
