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
    public class MyNetClient
    {
        public List<string> WaterMsgLisg;
        public object Client;
        public List<ShowData> UnitDestopList;
        public List<string> HostConfigureList;
        public void SendData(string data) { throw new NotImplementedException(); }
        public event EventHandler<Excel.EventClass.TEventArgs> MessageEvent;
        public event EventHandler<Excel.EventClass.TEventArgs> HostSetDialogEvent;
        public event EventHandler<EventArgs> CancelWaterEvent;
        public string Ip;
        public int Port;
        public void SocketConnect() { throw new NotImplementedException(); }
        public void SocketClose() { throw new NotImplementedException(); }
        public bool CurrentMode;
        public bool CancelConnect;
        public static bool isConnected2;
    }
}
