/*
 * Holds a viewer's annotations in a list whose front is the top layer. Add inserts at index 0,
 * Draw paints from the end so the front ends up on top, and HitTest scans from the front so the
 * topmost hit wins.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PdfFile.Draws;

namespace PdfFile
{
    /// <summary>
    /// 合图控件的批注集合。新批注插在最前（0 号在最上层），绘制时从后往前画。
    /// </summary>
    public class DrawList
    {
        public List<PdfFile.Draws.Draw> drawlist = new List<PdfFile.Draws.Draw>();

        public PdfFile.Draws.Draw this[int index]
        {
            get { return drawlist[index]; }
            set { drawlist[index] = value; }
        }

        public int Count
        {
            get { return drawlist.Count; }
        }

        public void Add(PdfFile.Draws.Draw d)
        {
            // Inserting at the front shifts existing items, so any index a caller holds changes
            // after each Add.
            drawlist.Insert(0, d);
        }

        public void Remove(PdfFile.Draws.Draw d)
        {
            drawlist.Remove(d);
        }

        /// <summary>
        /// 清除所有线
        /// </summary>
        public void ClearLine()
        {
            drawlist.Clear();
        }

        /// <summary>
        /// 删除选中的批注
        /// </summary>
        public void DeleteSelect()
        {
            // Removes every selected annotation in one pass; nothing happens when none is
            // selected.
            drawlist.RemoveAll(d => d.Selected);
        }

        public void Draw(Graphics g)
        {
            for (int i = drawlist.Count - 1; i >= 0; i--)
                drawlist[i].Paint(g);
        }

        public void UnselectAll()
        {
            foreach (PdfFile.Draws.Draw d in drawlist)
                d.Selected = false;
        }

        /// <summary>
        /// 最上层命中的批注，没有返回 null
        /// </summary>
        public PdfFile.Draws.Draw HitTest(Point p)
        {
            foreach (PdfFile.Draws.Draw d in drawlist)
            {
                // hasHit returns 0 for a hit. Of two overlapping rectangles, the one added later
                // is returned.
                if (d.hasHit(p) == 0)
                    return d;
            }
            return null;
        }
    }
}
