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
    public static class ExcelVersion
    {
        public const string Excel8 = "Excel8";
        public const string Excel12 = "Excel12";
    }
}
