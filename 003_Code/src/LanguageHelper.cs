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
    public static class LanguageHelper
    {
        public static string LANG;
        public static string get(string key) { throw new NotImplementedException(); }
        public static void SetLang(string lang, Form form, Type formType, bool isMain = false) { throw new NotImplementedException(); }
    }
}
