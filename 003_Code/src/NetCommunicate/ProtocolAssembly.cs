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
    public static class ProtocolAssembly
    {
        public static string QuitVoting = "";
        public static string EnterVoting = "";
        public static string CheckVoting = "";
        public static string EndSign = "";
        public static string VoteMode = "";
        public static string RatingMode = "";
        public static string ElectionMode = "";
        public static string ShowOffice = "";
        public static string ShowName = "";
        public static string ShowBoth = "";
        public static string OpenWaterServer = "";
        public static string CloseWaterServer = "";
        public static string OpenSpeaker = "";
        public static string CloseSpeaker = "";
        public static string OpenICUpdate = "";
        public static string NoNeedICCard = "";
        public static string NeedICCard = "";
        public static string ICServer = "";
        public static string Forbident = "";
        public static string EnableOpenMic = "";
        public static string MikeRight(string micCode, string right) { throw new NotImplementedException(); }
        public static string AgnfC(string v) { throw new NotImplementedException(); }
        public static string Voice_Infrared(string v, string t) { throw new NotImplementedException(); }
        public static string VotingSet(string v) { throw new NotImplementedException(); }
        public static string TurnID(int id, bool on) { throw new NotImplementedException(); }
        public static string ApplyWaterDealWith(int id) { throw new NotImplementedException(); }
        public static string ApplyWaterCancel(int id) { throw new NotImplementedException(); }
        public static string WaitUnitOpenMic(int id, bool on) { throw new NotImplementedException(); }
        public static string UpdateNameOffice(string id, string name, string office) { throw new NotImplementedException(); }
        public static string RestoreIndicatorLight(int id) { throw new NotImplementedException(); }
        public static string ShowGreenLight(int id) { throw new NotImplementedException(); }
        public static string LanguageSet(string v) { throw new NotImplementedException(); }
        public static string EnterSign(string n) { throw new NotImplementedException(); }
        public static string ApplyICUpdate(string micCode) { throw new NotImplementedException(); }
    }
}
