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
    public static class ConverHex
    {
        public static string ConverToHex(int len, int value) { throw new NotImplementedException(); }
        public static string ConverToGBK(string s) { throw new NotImplementedException(); }
        public static byte[] StrToHexByte(string hex) { throw new NotImplementedException(); }
    }
}
