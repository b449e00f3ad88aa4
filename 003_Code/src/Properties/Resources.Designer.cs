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

namespace Code.Properties
{
    internal static class Resources
    {
        internal static Bitmap 锁定 { get; set; }
        internal static byte[] B32System_Data_SQLite { get; set; }
        internal static byte[] B32System_Data_SQLite_Linq { get; set; }
        internal static byte[] DataTemplete { get; set; }
        internal static byte[] root { get; set; }
        internal static Bitmap 解锁 { get; set; }
    }
}
