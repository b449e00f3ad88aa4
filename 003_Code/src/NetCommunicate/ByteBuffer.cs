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

namespace NetCommunicate
{
    public static class ByteBuffer
    {
        public static bool ListofOnebyoneFlag;
        public static bool ListCloseICIDFlag;
        public static bool ListCloseLoginIDFlag;
        public static bool ListOpenICIDFlag;
        public static bool ListOpenLoginIDFlag;
        public static bool ListSetLoginNmaeFlag;
        public static bool SplicingCodeStatus;
    }
}
