using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Code;
using PdfFile;
using PdfFile.Draws;
using PdfFile.Tools;

namespace PdfFile
{
    public class DrawList
    {
        public PdfFile.Draws.Draw this[int index] { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public int Count { get; set; }
        public void ClearLine() { throw new NotImplementedException(); }
        public void DeleteSelect() { throw new NotImplementedException(); }
        public void Draw(Graphics g) { throw new NotImplementedException(); }
        public void UnselectAll() { throw new NotImplementedException(); }
        public List<PdfFile.Draws.Draw> drawlist;
    }
}
