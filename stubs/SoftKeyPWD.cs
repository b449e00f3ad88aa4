// Stand-in (skeleton): see README.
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

namespace Code
{
    public class SoftKeyPWD
    {
        public int FindPort(int start, ref string keyPath) { throw new NotImplementedException(); }
        public string StrDec(string s, string key) { throw new NotImplementedException(); }
        public int YReadEx(byte[] buf, short address, short len, string hKey, string lKey, string keyPath) { throw new NotImplementedException(); }
        public int YReadString(ref string outString, short address, short len, string hKey, string lKey, string keyPath) { throw new NotImplementedException(); }
    }
}
