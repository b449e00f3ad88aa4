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
    public class BrowseFile : Form
    {
        public Code.ELoginType LoginType { get; set; }
    }
}
