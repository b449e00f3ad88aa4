/*
 * Handles the pointer on the canvas in two ways, chosen by Common.CurrentOperationMode. Outside
 * PROJECT mode, mouse-down finds the topmost hit object and forwards the press, and mouse-up
 * forwards the release to the same object. In PROJECT mode, mouse-down picks a mode (resize a
 * handle, move, or rubber-band select) and snapshots positions into a CommandMove, mouse-move
 * applies the drag, and mouse-up finishes the selection, pushes the move into undo history if
 * anything changed and resets all drag state.
 */
using System.Drawing;
using System.Windows.Forms;
using Code;

namespace DrawTools
{
    /// <summary>
    /// 指针工具。编辑页面时：点击选中（Ctrl 加选/取消），拖动移动选中的图形，拖动控制点改变大小，
    /// 在空白处拖出矩形框选；移动和改变大小记入撤销历史。
    /// 会议进行中（非工程模式）：点击交给图形本身（座位开关话筒、按钮、蜂鸣器开关、发言申请列表）。
    /// </summary>
    class ToolPointer : ToolObject
    {
        /// <summary>
        /// None means idle; the mode chosen on mouse-down drives every later move and up.
        /// </summary>
        private enum SelectionMode { None, NetSelection, Move, Size }

        private SelectionMode selectMode = SelectionMode.None;
        private DrawObject resizedObject;
        /// <summary>
        /// Handle number returned by HitTest, passed to MoveHandleTo.
        /// </summary>
        private int resizedObjectHandle;
        private Point startPoint;
        /// <summary>
        /// Last mouse position, so moves use the step since the previous event.
        /// </summary>
        private Point lastPoint;
        /// <summary>
        /// Set once a drag really changes something; only then is history recorded.
        /// </summary>
        private bool changed;
        /// <summary>
        /// Snapshot taken before a move or resize, completed on mouse-up.
        /// </summary>
        private CommandMove commandMove;
        /// <summary>
        /// 会议进行中被按下的图形，松开时再交给它。
        /// </summary>
        private DrawObject pressedObject;

        public ToolPointer()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// 只有工程模式下编辑页面布局，其它模式下页面在运行会议。
        /// </summary>
        private static bool IsRunning
        {
            get { return Common.CurrentOperationMode != "PROJECT"; }
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            GraphicsList list = drawArea.drawAreaDoc.GraphicsList;
            Point point = e.Location;

            if (IsRunning)
            {
                pressedObject = HitObject(list, point);
                // Only these four types react; the press point is passed to seats and the apply
                // list.
                if (pressedObject is DrawRectangle)
                    ((DrawRectangle)pressedObject).OnMouseDown(e.X, e.Y);
                else if (pressedObject is DrawButton)
                    ((DrawButton)pressedObject).OnMouseDown();
                else if (pressedObject is DrawBeepBtn)
                    ((DrawBeepBtn)pressedObject).OnMouseDown();
                else if (pressedObject is DrawApplyList)
                    ((DrawApplyList)pressedObject).OnMouseDown(e.X, e.Y);
                drawArea.Refresh();
                return;
            }

            selectMode = SelectionMode.None;
            changed = false;

            // 先看是否点中选中图形的控制点
            foreach (DrawObject o in list.Selection)
            {
                // HitTest above 0 is a handle; HitObject treats 0 as the body.
                int handle = o.HitTest(point);
                if (handle > 0)
                {
                    selectMode = SelectionMode.Size;
                    resizedObject = o;
                    resizedObjectHandle = handle;
                    // Resizing narrows the selection to this one object so only it changes.
                    list.UnselectAll();
                    o.Selected = true;
                    break;
                }
            }

            // 再看是否点中图形本身
            if (selectMode == SelectionMode.None)
            {
                DrawObject o = HitObject(list, point);
                if (o != null)
                {
                    selectMode = SelectionMode.Move;
                    if ((Control.ModifierKeys & Keys.Control) != 0)
                    {
                        // With Ctrl the click toggles the object but still enters Move, so the
                        // rest of the selection can be dragged.
                        o.Selected = !o.Selected;
                    }
                    else if (!o.Selected)
                    {
                        // Only an unselected object replaces the selection; clicking one already
                        // selected keeps the group so it all moves together.
                        list.UnselectAll();
                        o.Selected = true;
                    }
                    drawArea.Cursor = Cursors.SizeAll;
                }
            }

            // 点在空白处：框选
            if (selectMode == SelectionMode.None)
            {
                // Without Ctrl the old selection is dropped; with Ctrl the box adds to it.
                if ((Control.ModifierKeys & Keys.Control) == 0)
                    list.UnselectAll();
                selectMode = SelectionMode.NetSelection;
            }

            if (selectMode != SelectionMode.NetSelection)
            {
                Rectangle box = drawArea.drawAreaDoc.drawing.BoundingBox;
                // Taken before any drag so the move or resize can be undone back to these
                // positions.
                commandMove = new CommandMove(list, box.Location, box.Size);
            }

            startPoint = lastPoint = point;
            drawArea.Capture = true;
            drawArea.Refresh();
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            GraphicsList list = drawArea.drawAreaDoc.GraphicsList;
            Point point = e.Location;

            if (e.Button == MouseButtons.None)
            {
                Cursor cursor = Cursors.Default;
                if (!IsRunning)
                {
                    foreach (DrawObject o in list.Selection)
                    {
                        int handle = o.HitTest(point);
                        if (handle > 0)
                        {
                            cursor = o.GetHandleCursor(handle);
                            break;
                        }
                    }
                }
                drawArea.Cursor = cursor;
                return;
            }

            if (e.Button != MouseButtons.Left || IsRunning)
                return;

            // E.g. last point (10,10) and now (13,8) move the selection 3 right and 2 up.
            int dx = point.X - lastPoint.X;
            int dy = point.Y - lastPoint.Y;
            lastPoint = point;

            switch (selectMode)
            {
                case SelectionMode.Size:
                    if (resizedObject != null)
                    {
                        // Resizing uses the absolute point, not the step.
                        resizedObject.MoveHandleTo(point, resizedObjectHandle);
                        changed = true;
                        drawArea.Refresh();
                    }
                    break;
                case SelectionMode.Move:
                    foreach (DrawObject o in list.Selection)
                    {
                        o.Move(dx, dy);
                    }
                    // A drag that returns to its start still counts as changed once any step
                    // moved.
                    changed = changed || dx != 0 || dy != 0;
                    drawArea.Cursor = Cursors.SizeAll;
                    drawArea.Refresh();
                    break;
                case SelectionMode.NetSelection:
                    // Only the rubber-band rectangle is drawn; nothing is selected until mouse-up.
                    drawArea.drawAreaDoc.DrawReversibleRectangle(
                        drawArea.drawAreaDoc.CalculateReversibleRectangle(startPoint, point));
                    break;
            }
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            GraphicsList list = drawArea.drawAreaDoc.GraphicsList;

            if (IsRunning)
            {
                // Only buttons and the apply list get a release; seats and the beep button react
                // on press only.
                if (pressedObject is DrawButton)
                    ((DrawButton)pressedObject).OnMousUp();
                else if (pressedObject is DrawApplyList)
                    ((DrawApplyList)pressedObject).OnMousUp(e.X, e.Y);
                pressedObject = null;
                drawArea.Refresh();
                return;
            }

            if (selectMode == SelectionMode.NetSelection)
            {
                // Normalised whichever way the drag went, e.g. start (50,80) and release (10,20)
                // give left 10, top 20, right 50, bottom 80.
                Rectangle rect = Rectangle.FromLTRB(
                    System.Math.Min(startPoint.X, e.X), System.Math.Min(startPoint.Y, e.Y),
                    System.Math.Max(startPoint.X, e.X), System.Math.Max(startPoint.Y, e.Y));
                for (int i = 0; i < list.Count; i++)
                {
                    // Objects touched by the box are added; already selected ones stay selected.
                    if (list[i].IntersectsWith(rect))
                        list[i].Selected = true;
                }
            }

            if (selectMode == SelectionMode.Size && resizedObject != null)
            {
                resizedObject.Normalize();
            }

            // A plain click with no drag adds nothing to history.
            if (changed && commandMove != null)
            {
                Rectangle box = drawArea.drawAreaDoc.drawing.BoundingBox;
                commandMove.NewPoint(list, box.Location, box.Size);
                drawArea.AddCommandToHistory(commandMove);
            }

            // State is reset so the next press starts from idle.
            selectMode = SelectionMode.None;
            resizedObject = null;
            commandMove = null;
            changed = false;
            drawArea.Capture = false;
            drawArea.Refresh();
        }

        /// <summary>
        /// 最上层的、点中图形本身（HitTest 为 0）的图形。
        /// </summary>
        private static DrawObject HitObject(GraphicsList list, Point point)
        {
            // Scans from index 0, which is treated as the top layer, and returns the first object
            // whose body is hit.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].HitTest(point) == 0)
                    return list[i];
            }
            return null;
        }
    }
}
