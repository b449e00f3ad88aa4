using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Code;
using PdfFile;
using PdfFile.Draws;
using PdfFile.Tools;

namespace PdfFile.Tools
{
    public class Tool
    {
        public Point CurrentPoint { get; set; }
        public bool IsExistTool(string name) { throw new NotImplementedException(); }
        public virtual void OnMouseDown(ImageCombineViewer v, MouseEventArgs e) { throw new NotImplementedException(); }
        public virtual void OnMouseMove(ImageCombineViewer v, MouseEventArgs e) { throw new NotImplementedException(); }
        public virtual void OnMouseUp(ImageCombineViewer v, MouseEventArgs e) { throw new NotImplementedException(); }
    }
}
