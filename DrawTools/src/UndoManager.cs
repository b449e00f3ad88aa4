/*
 * Keeps a linear undo/redo history of commands for one document, with nextUndo pointing at the
 * last applied command. Each undo or redo passes the current bounding box of the document's
 * drawing, so the command can map its stored positions onto the current view.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DrawTools
{
    /// <summary>
    /// 画布的撤销/重做历史。每次撤销或重做都把当前背景图的位置和大小交给命令，
    /// 命令据此把保存的图形位置换算到当前画面。
    /// </summary>
    public class UndoManager
    {
        private DrawAreaDoc doc;
        private List<Command> history = new List<Command>();
        /// <summary>
        /// 下一次撤销的命令下标；-1 表示没有可撤销的命令。
        /// </summary>
        private int nextUndo = -1;

        public UndoManager(DrawAreaDoc doc)
        {
            this.doc = doc;
        }

        public bool CanUndo
        {
            get { return nextUndo >= 0; }
        }

        public bool CanRedo
        {
            // True while some undone command lies after nextUndo. With three commands and nextUndo
            // 0, two can be redone.
            get { return nextUndo < history.Count - 1; }
        }

        /// <summary>
        /// 记录新命令，丢弃已撤销的那部分历史。
        /// </summary>
        public void AddCommandToHistory(Command command)
        {
            // Drops everything after nextUndo. With five commands and nextUndo 2, indices 3 and 4
            // are removed, so nothing can be redone after a new action.
            history.RemoveRange(nextUndo + 1, history.Count - nextUndo - 1);
            history.Add(command);
            nextUndo = history.Count - 1;
        }

        public void Undo()
        {
            if (!CanUndo)
                return;
            Rectangle box = doc.drawing.BoundingBox;
            history[nextUndo].Undo(doc.GraphicsList, box.Location, box.Size);
            nextUndo--;
        }

        public void Redo()
        {
            if (!CanRedo)
                return;
            Rectangle box = doc.drawing.BoundingBox;
            history[nextUndo + 1].Redo(doc.GraphicsList, box.Location, box.Size);
            nextUndo++;
        }
    }
}
