using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Code;
using Code.DataInfo;
using Code.Sqlite;
using NetCommunicate;
using KaiwaProjects;

namespace DrawTools
{
    internal class TitleDialog : Form
    {
        public TitleDialog() { }
        public TitleDialog(DrawTitle title) { }
        public string TheText;
        public int FontSyle;
        public SizeF BoxSize;
        public SizeF drawStringSize;
        public int BoxNum;
        public int composition;
        public string ip;
        public List<DrawStringParam> drawStringList;
    }
}
