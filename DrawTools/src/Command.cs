/*
 * Undo/redo commands for vector shapes laid over a picture whose position and size can change
 * between actions. Each command records the picture frame (top-left point and size) that its saved
 * shape geometry belongs to. When Undo or Redo runs with the current frame, ReviseObject rescales
 * the shapes from the recorded frame to the current one before they are added, restored or
 * removed, and most commands then store the current frame for the next call. Shapes already in the
 * GraphicsList are matched by ID, while added shapes are kept as object references or clones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Code;
using Role;

namespace DrawTools
{
    /// <summary>
    /// pt and se passed to Undo and Redo are the picture's current top-left point and size, used to
    /// rescale stored geometry.
    /// </summary>
    public abstract class Command
    {
        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="list"></param>
        public abstract void Undo(GraphicsList list, PointF pt, SizeF se);
        /// <summary>
        /// 恢复
        /// </summary>
        /// <param name="list"></param>
        public abstract void Redo(GraphicsList list, PointF pt, SizeF se);
        /// <summary>
        /// Frame in which the command's saved shape geometry was last valid; subclasses overwrite
        /// it after acting, so the next rescale starts from the right frame.
        /// </summary>
        protected PointF curPicPoint;
        protected SizeF curPicSize;
        /// <summary>
        /// 跟新已有图形
        /// 当图片尺寸变化时对应的矢量图形也要做出改变
        /// </summary>
        /// <param name="o">矢量图形</param>
        /// <param name="picOldPoint">改变前的点</param>
        /// <param name="picNewPoint">改变后的点</param>
        /// <param name="picOldSize">改变前的尺寸</param>
        /// <param name="picNewSize">改变后的尺寸</param>
        public void ReviseObject(ref DrawObject o, PointF picOldPoint, PointF picNewPoint, SizeF picOldSize, SizeF picNewSize)
        {
            // These initial values are overwritten on the next lines by the shape's current
            // geometry.
            SizeF objectNewSize = new SizeF(1, 1);
            PointF objectNewPoint = PointF.Empty;
            //首先对图形的长宽进行变换
            objectNewSize = o.GetSize;
            objectNewPoint = o.GetPoint;
            // Makes the point relative to the old picture origin, scales it by the per-axis size
            // ratio, then offsets it to the new origin. Example: old picture at (10,10) sized
            // 100x100, new at (20,20) sized 200x200, shape at (30,40) becomes (20,30), then
            // (40,60), then (60,80).
            PointF ptTemp = new PointF(objectNewPoint.X - picOldPoint.X, objectNewPoint.Y - picOldPoint.Y);
            ptTemp = new PointF(ptTemp.X * picNewSize.Width / picOldSize.Width, ptTemp.Y * picNewSize.Height / picOldSize.Height);
            objectNewPoint = new PointF(ptTemp.X + picNewPoint.X, ptTemp.Y + picNewPoint.Y);
            // Size scales by the same ratios, so the 10x5 shape in that example becomes 20x10. A
            // zero old width or height makes these float divisions yield infinity or NaN.
            objectNewSize = new SizeF(objectNewSize.Width * picNewSize.Width / picOldSize.Width, objectNewSize.Height * picNewSize.Height / picOldSize.Height);
            o.GetPoint = objectNewPoint;
            o.GetSize = objectNewSize;
            // ScaleVal takes only the width ratio, even when the height ratio differs.
            o.ScaleVal = picNewSize.Width / picOldSize.Width;
        }
    }

    /// <summary>
    /// 新增文字命令类
    /// </summary>
    internal class CommandAdd : Command
    {
        /// <summary>
        /// 重做删除的图形(修改图形尺寸的需求)
        /// </summary>
        public DrawObject drawObject;

        /// <summary>
        /// 新增文字命令类的构造函数
        /// </summary>
        /// <param name="drawObject">矢量图形</param>
        /// <param name="pt">矢量图形左上角坐标</param>
        /// <param name="se">矢量图形宽高</param>
        public CommandAdd(DrawObject drawObject, PointF pt, SizeF se)
        {
            // Keeps the added shape together with the picture frame that was current when it was
            // added.
            this.drawObject = drawObject;
            curPicPoint = pt;
            curPicSize = se;
        }

        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="list">矢量图形集合</param>
        public override void Undo(GraphicsList list, PointF pt, SizeF se)
        {
            // Any exception, such as indexing an empty list, is swallowed, and the rest of Undo is
            // then skipped.
            try
            {
                /*在撤销时，先保存此矢量图形修改前的信息，以供恢复时重做。*/
                this.drawObject.GetPoint = list[0].GetPoint;
                this.drawObject.GetSize = list[0].GetSize;
                this.curPicPoint = pt;
                this.curPicSize = se;
                list.DeleteLastAddedObject();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 重做
        /// </summary>
        /// <param name="list">矢量图形集合</param>
        /// <param name="pt">矢量图形左上角坐标</param>
        /// <param name="se">矢量图形宽高</param>
        public override void Redo(GraphicsList list, PointF pt, SizeF se)
        {
            // Clears the selection before the shape is re-added.
            list.UnselectAll();
            //重新计算矢量图形位置
            this.ReviseObject(ref this.drawObject, this.curPicPoint, pt, this.curPicSize, se);
            list.Add(this.drawObject);
        }
    }

    /// <summary>
    /// 复制命令类
    /// </summary>
    internal class CommandCopy : Command
    {
        /// <summary>
        /// 复制的图形
        /// </summary>
        public List<DrawObject> cloneList;

        /// <summary>
        /// 复制命令类的构造函数
        /// </summary>
        /// <param name="graphicsList">矢量图形集合</param>
        public CommandCopy(GraphicsList graphicsList, DrawAreaDoc _drawareadoc)
        {
            // Clones each selected shape. The first DrawHost found without the copy role, or the
            // first DrawApplyList, shows a message and ends the loop early; clones gathered before
            // that point stay in cloneList.
            this.cloneList = new List<DrawObject>();
            DrawObject d = null;
            foreach (DrawObject drawObject in graphicsList.Selection)
            {
                // A DrawHost may be cloned only when the user holds the COPY_DRAW_HOST role, and a
                // DrawApplyList is never cloned.
                if (drawObject is DrawHost)
                {
                    if (!SelfRole.HasRole(MenuRole.COPY_DRAW_HOST))
                    {
                        MessageBox.Show(Code.LanguageHelper.get("draw_host_only_one"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else if (drawObject is DrawApplyList)
                {
                    MessageBox.Show(Code.LanguageHelper.get("draw_apply_list_only_one"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Clones are stored rather than the originals, so later edits to the originals do
                // not reach the copies.
                d = drawObject.Clone();
                d.Zoom = _drawareadoc.Zoom;//不这样设置，文字复制的时候会出错。
                this.cloneList.Add(d);
            }
        }

        /// <summary>
        /// 复制命令类的构造函数
        /// </summary>
        /// <param name="graphicsList">矢量图形集合</param>
        public CommandCopy(GraphicsList graphicsList, DrawAreaDoc _drawareadoc,bool copypage)
        {
            // Collects clones under the same rules as the other constructor.
            this.cloneList = new List<DrawObject>();
            DrawObject d = null;
            foreach (DrawObject drawObject in graphicsList.Selection)
            {
                if (drawObject is DrawHost)
                {
                    if (!SelfRole.HasRole(MenuRole.COPY_DRAW_HOST))
                    {
                        MessageBox.Show(Code.LanguageHelper.get("draw_host_only_one"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else if (drawObject is DrawApplyList)
                {
                    MessageBox.Show(Code.LanguageHelper.get("draw_apply_list_only_one"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                d = drawObject.Clone();
                d.Zoom = _drawareadoc.Zoom;//不这样设置，文字复制的时候会出错。
                this.cloneList.Add(d);
            }
        }

        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="list">矢量图形集合</param>
        /// <param name="pt">可能由此引发图片改变时，修改后的图片的左上角坐标</param>
        /// <param name="se">可能由此引发图片改变时，修改后的图片的widh和height</param>
        public override void Undo(GraphicsList list, PointF pt, SizeF se)
        {
        }

        /// <summary>
        /// 恢复
        /// </summary>
        /// <param name="list">矢量图形集合</param>
        /// <param name="pt">可能由此引发图片改变时，修改后的图片的左上角坐标</param>
        /// <param name="se">可能由此引发图片改变时，修改后的图片的widh和height</param>
        public override void Redo(GraphicsList list, PointF pt, SizeF se)
        {
        }
    }

    /// <summary>
    /// 删除命令类
    /// </summary>
    internal class CommandDelete : Command
    {
        /// <summary>
        /// 删除的图形(修改图形尺寸的需求)
        /// </summary>
        public List<DrawObject> cloneList;

        /// <summary>
        /// 删除命令类的构造函数
        /// </summary>
        /// <param name="graphicsList">矢量图形集合</param>
        /// <param name="pt">矢量图形左上角坐标</param>
        /// <param name="se">矢量图形宽高</param>
        public CommandDelete(GraphicsList graphicsList, PointF pt, SizeF se)
        {
            // Stores references to the selected shapes themselves, not clones, together with the
            // frame at the time of deletion.
            this.cloneList = new List<DrawObject>();
            foreach (DrawObject drawObject in graphicsList.Selection)
            {
                this.cloneList.Add(drawObject);
            }
            this.curPicPoint = pt;
            this.curPicSize = se;
        }

        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="list">矢量图形集合</param>
        /// <param name="pt">矢量图形左上角坐标</param>
        /// <param name="se">矢量图形宽高</param>
        public override void Undo(GraphicsList list, PointF pt, SizeF se)
        {
            // Re-adds every deleted shape after rescaling it from the deletion frame to the
            // current frame.
            list.UnselectAll();
            List<DrawObject> recoverList = new List<DrawObject>();
            DrawObject currentObject = null;
            for (int i = 0; i < this.cloneList.Count; i++)
            {
                /*将此图形添加回矢量图形集合*/
                currentObject = this.cloneList[i];
                //重新计算矢量图形位置
                this.ReviseObject(ref currentObject, this.curPicPoint, pt, this.curPicSize, se);
                list.Add(currentObject);
                recoverList.Add(currentObject);
            }

            /*更新最近的一次删除操作后的矢量图形*/
            this.cloneList.Clear();
            // The list is rebuilt from the same re-added objects, so a following Redo removes
            // exactly these instances by ID.
            this.cloneList = recoverList;
        }

        /// <summary>
        /// 重做
        /// </summary>
        /// <param name="list">矢量图形集合</param>
        /// <param name="pt">矢量图形左上角坐标</param>
        /// <param name="se">矢量图形宽高</param>
        public override void Redo(GraphicsList list, PointF pt, SizeF se)
        {
            // Records the frame the stored shapes will belong to once they are removed, which the
            // next Undo rescales from.
            this.curPicPoint = pt;
            this.curPicSize = se;
            bool toDelete;
            // Walks backwards so that RemoveAt does not shift indices that have not been visited
            // yet. Each list entry is checked against every stored shape, so the cost grows with
            // both counts.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                toDelete = false;
                /*遍历矢量图形，选中的将被删除*/
                DrawObject o = list[i];
                foreach (DrawObject d in this.cloneList)
                {
                    if (o.ID == d.ID)//通过ID来判断，更加安全
                    {
                        toDelete = true;
                        break;
                    }
                }
                if (toDelete)
                {
                    // Every entry whose ID matches a stored shape is removed, including duplicates
                    // with the same ID.
                    list.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// 移动命令类
    /// </summary>
    internal class CommandMove : Command
    {
        /// <summary>
        /// 矢量图形信息结构
        /// </summary>
        private struct ObjPoint
        {
            /// <summary>
            /// Snapshot of one shape's geometry, keyed by shape ID.
            /// </summary>
            public int id;//矢量图形的id
            public PointF pos;//矢量图形左上角坐标
            public SizeF size;//矢量图形的宽高

            /// <summary>
            /// 矢量图形信息结构构造函数
            /// </summary>
            /// <param name="id">矢量图形的id</param>
            /// <param name="pos">矢量图形左上角坐标</param>
            /// <param name="size">矢量图形的宽高</param>
            public ObjPoint(int id, PointF pos, SizeF size)
            {
                this.id = id;
                this.pos = pos;
                this.size = size;
            }
        }

        /// <summary>
        /// 移动前的矢量图形
        /// </summary>
        private List<ObjPoint> BeforePoint;

        /// <summary>
        /// 移动后的矢量图形
        /// </summary>
        private List<ObjPoint> AfterPoint;

        /// <summary>
        /// 修改后的图片的左上角坐标
        /// </summary>
        private PointF curPicPoint2;

        /// <summary>
        /// 修改后的图片的长宽
        /// </summary>
        private SizeF curPicSize2;

        /// <summary>
        /// 移动命令的构造函数
        /// </summary>
        /// <param name="graphicsList">矢量图形集合</param>
        /// <param name="pt">修改前的图片的左上角坐标</param>
        /// <param name="se">修改前的图片的长宽</param>
        public CommandMove(GraphicsList graphicsList, PointF pt, SizeF se)
        {
            // Snapshots the selection before the move. NewPoint must be called after the move,
            // because Redo iterates AfterPoint, which stays null until then.
            this.FillList(graphicsList, ref this.BeforePoint);
            this.curPicPoint = pt;
            this.curPicSize = se;
        }

        /// <summary>
        /// 移动后矢量图形的信息的保存
        /// </summary>
        /// <param name="graphicsList">矢量图形集合</param>
        /// <param name="pt">修改后的图片的左上角坐标</param>
        /// <param name="se">修改后的图片的长宽</param>
        public void NewPoint(GraphicsList graphicsList, PointF pt, SizeF se)
        {
            // Captures the selection after the move together with the frame that geometry belongs
            // to.
            this.FillList(graphicsList, ref this.AfterPoint);
            this.curPicPoint2 = pt;
            this.curPicSize2 = se;
        }

        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="list">矢量图形集合</param>
        /// <param name="pt">修改后的图片的左上角坐标</param>
        /// <param name="se">修改后的图片的长宽</param>
        public override void Undo(GraphicsList list, PointF pt, SizeF se)
        {
            // Writes the pre-move geometry back and rescales it to the current frame. It then
            // records that frame and refreshes the snapshot, so that the saved values and
            // curPicPoint stay consistent for the next Undo.
            this.ReplaceObjects(list, this.BeforePoint, pt, se);
            this.curPicPoint = pt;
            this.curPicSize = se;
            /*更新移动前矢量图形保存信息*/
            this.RefillList(list, ref this.BeforePoint);
        }

        /// <summary>
        /// 重做
        /// </summary>
        /// <param name="list">矢量图形集合</param>
        /// <param name="pt">修改后的图片的左上角坐标</param>
        /// <param name="se">修改后的图片的长宽</param>
        public override void Redo(GraphicsList list, PointF pt, SizeF se)
        {
            // Same sequence as Undo, but uses the post-move snapshot and the second frame pair.
            this.ReplaceObjects2(list, this.AfterPoint, pt, se);
            this.curPicPoint2 = pt;
            this.curPicSize2 = se;
            /*更新移动后矢量图形保存信息*/
            this.RefillList(list, ref this.AfterPoint);
        }

        /// <summary>
        /// 重新计算矢量图形信息
        /// </summary>
        /// <param name="graphicsList">矢量图形集合</param>
        /// <param name="list">矢量图形信息集合</param>
        /// <param name="pt">修改后的图片的左上角坐标</param>
        /// <param name="se">修改后的图片的长宽</param>
        private void ReplaceObjects(GraphicsList graphicsList, List<ObjPoint> list, PointF pt, SizeF se)
        {
            /*文字信息重新计算*/
            for (int i = 0; i < graphicsList.Count; i++)
            {
                // For each shape in the list, looks for its snapshot by ID. Shapes that have no
                // snapshot are left untouched.
                DrawObject o = null;
                foreach (ObjPoint p in list)
                {
                    // The saved geometry is restored first, so ReviseObject scales the stored
                    // values rather than whatever the shape currently holds.
                    if (p.id == graphicsList[i].ID)
                    {
                        graphicsList[i].GetPoint = p.pos;
                        graphicsList[i].GetSize = p.size;
                        o = graphicsList[i];
                        break;
                    }
                }
                if (o != null)
                {
                    // Rescales from the frame the before-snapshot was taken in; ReplaceObjects2
                    // differs only in using the after-move frame.
                    this.ReviseObject(ref o, this.curPicPoint, pt, this.curPicSize, se);
                }
            }
        }

        /// <summary>
        /// 重新计算矢量图形信息
        /// </summary>
        /// <param name="graphicsList">矢量图形集合</param>
        /// <param name="list">矢量图形信息集合</param>
        /// <param name="pt">修改后的图片的左上角坐标</param>
        /// <param name="se">修改后的图片的长宽</param>
        private void ReplaceObjects2(GraphicsList graphicsList, List<ObjPoint> list, PointF pt, SizeF se)
        {
            /*文字信息重新计算*/
            for (int i = 0; i < graphicsList.Count; i++)
            {
                DrawObject o = null;
                foreach (ObjPoint p in list)
                {
                    if (p.id == graphicsList[i].ID)
                    {
                        graphicsList[i].GetPoint = p.pos;
                        graphicsList[i].GetSize = p.size;
                        o = graphicsList[i];
                        break;
                    }
                }
                if (o != null)
                {
                    // Rescales from the frame the after-snapshot belongs to.
                    this.ReviseObject(ref o, this.curPicPoint2, pt, this.curPicSize2, se);
                }
            }
        }

        /// <summary>
        /// 矢量图形信息的保存表的填充
        /// </summary>
        /// <param name="graphicsList">矢量图形集合</param>
        /// <param name="listToFill">矢量图形信息的保存表</param>
        private void FillList(GraphicsList graphicsList, ref List<ObjPoint> listToFill)
        {
            // A fresh list replaces the field through ref; an empty selection yields an empty
            // snapshot.
            listToFill = new List<ObjPoint>();
            /*遍历选中的矢量图形集合， 添加到保存表中*/
            foreach (DrawObject d in graphicsList.Selection)
            {
                listToFill.Add(new ObjPoint(d.ID, d.GetPoint, d.GetSize));
            }
        }

        /// <summary>
        /// Refreshes the saved geometry of the shapes already in the snapshot, matched by ID.
        /// </summary>
        /// <param name="graphicsList">矢量图形集合</param>
        /// <param name="listToFill">矢量图形信息的保存表</param>
        private void RefillList(GraphicsList graphicsList, ref List<ObjPoint> listToFill)
        {
            // Builds a new snapshot in the old order from the shapes' current geometry; entries
            // whose ID is no longer in the list are dropped.
            List<ObjPoint> refreshed = new List<ObjPoint>();
            foreach (ObjPoint p in listToFill)
            {
                for (int i = 0; i < graphicsList.Count; i++)
                {
                    // Only the first shape with a matching ID is used.
                    if (graphicsList[i].ID == p.id)
                    {
                        refreshed.Add(new ObjPoint(p.id, graphicsList[i].GetPoint, graphicsList[i].GetSize));
                        break;
                    }
                }
            }
            listToFill = refreshed;
        }
    }

    /// <summary>
    /// 粘贴命令类
    /// </summary>
    internal class CommandPaste : Command
    {
        /// <summary>
        /// 粘贴的图形
        /// </summary>
        private List<DrawObject> cloneList;

        /// <summary>
        /// 粘贴命令类的构造函数
        /// </summary>
        /// <param name="graphicsList">矢量图形集合</param>
        /// <param name="pt">矢量图形左上角坐标</param>
        /// <param name="se">矢量图形宽高</param>
        public CommandPaste(GraphicsList graphicsList, PointF pt, SizeF se)
        {
            // Treats the current selection as the pasted shapes and stores references to them
            // along with the frame at paste time.
            this.cloneList = new List<DrawObject>();
            foreach (DrawObject drawObject in graphicsList.Selection)
            {
                this.cloneList.Add(drawObject);
            }
            this.curPicPoint = pt;
            this.curPicSize = se;
        }

        /// <summary>
        /// 恢复
        /// 不管插入多少个图形， 粘贴时都视为1个图形
        /// </summary>
        /// <param name="list">矢量图形集合</param>
        /// <param name="pt">矢量图形左上角坐标</param>
        /// <param name="se">矢量图形宽高</param>
        public override void Redo(GraphicsList list, PointF pt, SizeF se)
        {
            // Clears the selection before the pasted shapes are re-added.
            list.UnselectAll();
            /*保存粘贴的图形*/
            List<DrawObject> recoverList = new List<DrawObject>();
            DrawObject currentObject = null;
            // Each stored shape is rescaled from the recorded frame to the current one before it
            // is added back.
            for (int i = 0; i < this.cloneList.Count; i++)
            {
                currentObject = this.cloneList[i];
                //重新计算矢量图形位置
                this.ReviseObject(ref currentObject, this.curPicPoint, pt, this.curPicSize, se);
                list.Add(currentObject);
                recoverList.Add(currentObject);
            }

            /*更新粘贴图形的保存信息*/
            this.cloneList.Clear();
            // The stored list is rebuilt from the same objects, so the next Undo finds them by ID.
            this.cloneList = recoverList;
        }

        /// <summary>
        ///  撤销
        /// </summary>
        /// <param name="list">矢量图形集合</param>
        /// <param name="pt">矢量图形左上角坐标</param>
        /// <param name="se">矢量图形宽高</param>
        public override void Undo(GraphicsList list, PointF pt, SizeF se)
        {
            // Records the frame at removal so the next Redo rescales from it.
            this.curPicPoint = pt;
            this.curPicSize = se;
            bool toDelete;
            // Iterates backwards so that removals do not skip entries; every entry matching a
            // stored ID is removed.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                toDelete = false;
                /*遍历矢量图形，选中的将被删除*/
                foreach (DrawObject d in this.cloneList)
                {
                    if (list[i].ID == d.ID)//通过ID来判断，更加安全
                    {
                        toDelete = true;
                        break;
                    }
                }
                if (toDelete)
                {
                    list.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// 智能复制命令类
    /// </summary>
    internal class CommandSmartCopy : Command
    {
        /// <summary>
        /// Clones of the shapes selected at construction, taken before the copy changes their
        /// coordinates.
        /// </summary>
        private List<DrawObject> cloneList;

        /// <summary>
        /// Stores clones of the current selection and the frame that was current at construction.
        /// </summary>
        public CommandSmartCopy(GraphicsList graphicsList, PointF pt, SizeF se)
        {
            this.cloneList = new List<DrawObject>();
            /*复制操作改变被复制图形的坐标， 保存被复制图形的复制体，用以恢复被复制图形坐标*/
            foreach (DrawObject drawObject in graphicsList.Selection)
            {
                this.cloneList.Add(drawObject.Clone());
            }
            this.curPicPoint = pt;
            this.curPicSize = se;
        }

        /// <summary>
        /// Removes one object through DeleteLastAddedObject, however many shapes were selected.
        /// </summary>
        public override void Undo(GraphicsList list, PointF pt, SizeF se)
        {
            /*删除复制产生的图形*/
            list.DeleteLastAddedObject();
        }

        public override void Redo(GraphicsList list, PointF pt, SizeF se)
        {
            /*重新添加被删除的图形*/
            DrawObject currentObject = null;
            // Only the first stored clone is used; an empty selection at construction makes this
            // index throw ArgumentOutOfRangeException. Cloning again means each Redo adds a new
            // instance and leaves the stored clone unchanged.
            currentObject = this.cloneList[0].Clone();
            //重新计算矢量图形位置
            this.ReviseObject(ref currentObject, this.curPicPoint, pt, this.curPicSize, se);
            // The rescale works on the fresh clone, so every Redo starts from the
            // construction-time geometry and frame.
            list.Add(currentObject);
        }
    }
}
