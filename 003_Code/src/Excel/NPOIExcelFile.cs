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

namespace Excel
{
    public static class NPOIExcelFile
    {
        public static void export(object dType, object titles, string path) { throw new NotImplementedException(); }
        public static void exportCount(params object[] args) { throw new NotImplementedException(); }
    }
}
