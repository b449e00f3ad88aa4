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
using DrawTools;

namespace KaiwaProjects
{
    public class KP_DrawEngine
    {
        public KP_DrawEngine(DrawArea drawArea) { }
        public void CreateDoubleBuffer(int width, int height) { throw new NotImplementedException(); }
    }
}
