/*
 * Keeps one TCP connection to a host and runs two background threads per connection. SocketConnect
 * starts ConnectAndReceive, which connects, publishes Client, starts SendLoop and then reads
 * length-prefixed frames until the stream ends. Dispatch decodes each frame's command and forwards
 * it on the UI thread to the owning MeetNode's BDigForm pages or to open forms. SendLoop runs only
 * while Client still refers to its own connection, so clearing Client in Disconnected is what
 * stops it. Common.SendDataList is shared by every client, and each entry taken from it goes to
 * all hosts through MeetNode.SendAll.
 */
using Code;
using Code.DataInfo;
using Code.DigFrm;
using Excel.EventClass;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace NetCommunicate
{
    /// <summary>
    /// 与一台会议主机的 TCP 连接（每个 DrawHost 一个，由 MeetNode.CreateNetClient 创建）。
    /// 连接后一个线程接收主机的帧并分发（帧格式见 ProtocolAssembly），另一个线程发送
    /// 排队的主机配置（HostConfigureList）、单元桌牌（UnitDestopList）和 Common.SendDataList。
    /// </summary>
    public class MyNetClient
    {
        /// <summary>
        /// The owning meeting node supplies the pages to notify, SendAll and ExistConnecton.
        /// </summary>
        private readonly MeetNode m_Meet;
        /// <summary>
        /// Guards the check-and-clear of Client so that only one caller tears down a given
        /// connection.
        /// </summary>
        private readonly object m_Lock = new object();
        /// <summary>
        /// 故障话筒表（单元号 → 回报）
        /// </summary>
        private readonly Dictionary<int, BackSendObj> m_BreakDownMicDict = new Dictionary<int, BackSendObj>();

        public string Ip;
        public int Port;
        /// <summary>
        /// 当前连接，未连接时为 null
        /// </summary>
        public TcpClient Client;
        /// <summary>
        /// 会议按钮开始表决、签到前清除
        /// </summary>
        public bool CurrentMode;
        /// <summary>
        /// 置 true 取消正在进行的连接
        /// </summary>
        public bool CancelConnect;
        /// <summary>
        /// 最近一次连接或断开后的状态
        /// </summary>
        public static bool isConnected2;
        /// <summary>
        /// 待发送的主机配置指令，发送后移出
        /// </summary>
        public List<string> HostConfigureList = new List<string>();
        /// <summary>
        /// 待发送的单元桌牌信息，发送后清空
        /// </summary>
        public List<ShowData> UnitDestopList;
        /// <summary>
        /// 申请茶水的单元号
        /// </summary>
        public List<string> WaterMsgLisg = new List<string>();

        /// <summary>
        /// 单元申请茶水，EventInfo 为单元号
        /// </summary>
        public event EventHandler<TEventArgs> MessageEvent;
        /// <summary>
        /// 连接状态："Connecting"、"IsConnect"、"DisConnect"
        /// </summary>
        public event EventHandler<TEventArgs> HostSetDialogEvent;
        /// <summary>
        /// 单元取消茶水申请
        /// </summary>
        public event EventHandler<EventArgs> CancelWaterEvent;

        public MyNetClient(MeetNode meet)
        {
            m_Meet = meet;
        }

        /// <summary>
        /// 在后台线程连接 Ip:Port，立即返回；结果由 HostSetDialogEvent 报告
        /// </summary>
        public void SocketConnect()
        {
            // Closing first clears Client, which ends the previous connection's SendLoop and makes
            // its pending Read fail.
            SocketClose();
            CancelConnect = false;
            HostSetDialogEvent?.Invoke(this, new TEventArgs("Connecting"));
            Thread thread = new Thread(ConnectAndReceive);
            thread.IsBackground = true;
            thread.Start();
        }

        public void SocketClose()
        {
            // Client is read once because another thread may set it to null meanwhile.
            TcpClient tcp = Client;
            if (tcp != null)
            {
                Disconnected(tcp);
            }
        }

        /// <summary>
        /// 发送一条或几条拼接的十六进制指令；未连接时不发送
        /// </summary>
        public void SendData(string data)
        {
            TcpClient tcp = Client;
            if (tcp == null)
            {
                return;
            }
            byte[] bytes = ConverHex.StrToHexByte(data);
            try
            {
                // Locking on the connection keeps writes from SendLoop and other threads from
                // interleaving the bytes of different commands.
                lock (tcp)
                {
                    tcp.GetStream().Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is InvalidOperationException)
            {
                // 连接已断开，接收线程会报告断开
            }
        }

        private void ConnectAndReceive()
        {
            TcpClient tcp = new TcpClient();
            try
            {
                // Waiting in 100 ms slices lets CancelConnect stop an attempt within about 100 ms.
                IAsyncResult ar = tcp.BeginConnect(Ip, Port, null, null);
                while (!ar.AsyncWaitHandle.WaitOne(100))
                {
                    if (CancelConnect)
                    {
                        tcp.Close();
                        HostSetDialogEvent?.Invoke(this, new TEventArgs("DisConnect"));
                        return;
                    }
                }
                // EndConnect raises SocketException when the host refuses or cannot be reached;
                // the handler below reports DisConnect.
                tcp.EndConnect(ar);
            }
            catch (SocketException)
            {
                tcp.Close();
                HostSetDialogEvent?.Invoke(this, new TEventArgs("DisConnect"));
                return;
            }
            // Client must be set before SendLoop starts, because SendLoop exits as soon as Client
            // differs from its connection.
            Client = tcp;
            isConnected2 = true;
            Common.ConnectionStatus = true;
            Thread sender = new Thread(() => SendLoop(tcp));
            sender.IsBackground = true;
            sender.Start();
            HostSetDialogEvent?.Invoke(this, new TEventArgs("IsConnect"));
            ForEachPage(page => page.OnRefresh());
            // ReceiveLoop blocks until the host closes the stream or the socket fails.
            // Disconnected then clears the state unless SocketClose already did.
            ReceiveLoop(tcp);
            Disconnected(tcp);
        }

        private void Disconnected(TcpClient tcp)
        {
            lock (m_Lock)
            {
                // A call for an older or already handled connection returns here, so DisConnect is
                // raised once per connection.
                if (Client != tcp)
                {
                    return;
                }
                Client = null;
            }
            tcp.Close();
            // The status is recomputed through m_Meet.ExistConnecton rather than simply set to
            // false.
            isConnected2 = Common.ConnectionStatus = m_Meet.ExistConnecton();
            HostSetDialogEvent?.Invoke(this, new TEventArgs("DisConnect"));
        }

        /// <summary>
        /// 按长度切帧：前两字节为其后字节数
        /// </summary>
        private void ReceiveLoop(TcpClient tcp)
        {
            // Bytes from several reads accumulate here, because one Read can hold part of a frame
            // or several frames.
            List<byte> pending = new List<byte>();
            byte[] buffer = new byte[4096];
            try
            {
                NetworkStream stream = tcp.GetStream();
                int n;
                while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    pending.AddRange(buffer.Take(n));
                    // The first two bytes are a big-endian count of the bytes that follow, so 00
                    // 06 means an 8-byte frame of 16 hex characters. The inner loop takes every
                    // complete frame in the buffer and leaves a partial one for the next read.
                    while (pending.Count >= 2 && pending.Count >= ((pending[0] << 8) | pending[1]) + 2)
                    {
                        int size = ((pending[0] << 8) | pending[1]) + 2;
                        string hex = ConverHex.ByteToHexStr(pending.ToArray(), 0, size);
                        pending.RemoveRange(0, size);
                        // An exception while handling one frame is logged, and reading continues.
                        try
                        {
                            Dispatch(hex);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.WriteLog(ex);
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is InvalidOperationException)
            {
                // 连接被关闭
            }
        }

        private void SendLoop(TcpClient tcp)
        {
            while (Client == tcp)
            {
                // The loop polls every 10 ms. Each pass sends at most one host configuration
                // command, the whole pending desktop list, and one queued entry, or all queued
                // entries joined in splicing mode.
                Thread.Sleep(10);
                string config = TakeFirst(HostConfigureList);
                if (config != null)
                {
                    SendData(config);
                }
                List<ShowData> desktops = UnitDestopList;
                if (desktops != null)
                {
                    // The shared field is read once and cleared, and the taken list is then sent
                    // entry by entry.
                    UnitDestopList = null;
                    foreach (ShowData data in desktops)
                    {
                        // Each command carries the unit number as four hex digits, plus the name
                        // and office as 32-character GBK fields.
                        SendData(ProtocolAssembly.UpdateNameOffice(ConverHex.ConverToHex(4, data.MicID), TextField(data.Name), TextField(data.Office)));
                    }
                }
                string queued = TakeQueued();
                if (queued != null)
                {
                    // The entry goes to every host of the meeting, not only this one; all clients'
                    // loops take from the same list, so each entry is taken by just one loop.
                    m_Meet.SendAll(queued);
                }
            }
        }

        private static string TextField(string text)
        {
            // Empty text becomes 32 zeros, the same width as a GBK field.
            return string.IsNullOrEmpty(text) ? "".PadRight(32, '0') : ConverHex.ConverToGBK(text);
        }

        private static string TakeFirst(List<string> list)
        {
            if (list == null)
            {
                return null;
            }
            // Taking and removing happen under one lock on the list, so two send threads cannot
            // take the same entry.
            lock (list)
            {
                if (list.Count == 0)
                {
                    return null;
                }
                string first = list[0];
                list.RemoveAt(0);
                return first;
            }
        }

        /// <summary>
        /// 取出 Common.SendDataList 的下一条；批量注册开关打开时全部拼成一条
        /// </summary>
        private static string TakeQueued()
        {
            List<string> list = Common.SendDataList;
            if (!ByteBuffer.SplicingCodeStatus)
            {
                return TakeFirst(list);
            }
            lock (list)
            {
                if (list.Count == 0)
                {
                    return null;
                }
                // In splicing mode the entries are joined in order and the list is emptied, so
                // they go out in a single send.
                string all = string.Concat(list);
                list.Clear();
                return all;
            }
        }

        /// <summary>
        /// 把主机发来的一帧交给对应的处理
        /// </summary>
        private void Dispatch(string hex)
        {
            // Anything shorter than 8 hex characters lacks the length and command bytes.
            if (hex.Length < 8)
            {
                return;
            }
            // Character 5 is the second digit of the command, so any command whose second digit is
            // 5 goes to every open UnitRegistrationUpgrade form and never reaches the switch
            // below.
            if (hex[5] == '5')
            {
                foreach (UnitRegistrationUpgrade form in Application.OpenForms.OfType<UnitRegistrationUpgrade>().ToList())
                {
                    OnUi(form, () => form.RefreshUnitCodeList(hex));
                }
                return;
            }
            // Characters 4 to 7 are the two command bytes.
            switch (hex.Substring(4, 4))
            {
                case ProtocolAssembly.Acknowledge:
                    // The first data word names the acknowledged command.
                    ByteBuffer.Acknowledge(hex.Substring(8, 4));
                    break;
                case ProtocolAssembly.CmdTurnID:
                case ProtocolAssembly.CmdWaitUnitOpenMic:
                    ForEachPage(page => page.OnMicAction(hex));
                    break;
                case ProtocolAssembly.CmdMicOnline:
                    ForEachPage(page => page.OnMiconline(State(hex), hex));
                    break;
                case ProtocolAssembly.CmdMicBreakdown:
                    OnBreakdown(hex);
                    break;
                case ProtocolAssembly.CmdMicSign:
                    if (State(hex))
                        ForEachPage(page => page.OnMicSignAction(Word(hex, 0)));
                    else
                        ForEachPage(page => page.OnMicUnSignAction(Word(hex, 0)));
                    break;
                case ProtocolAssembly.CmdEnterVoting:
                    ForEachPage(page => page.OnMickFunction(Word(hex, 0).ToString(), Convert.ToInt32(hex.Substring(12, 2), 16)));
                    break;
                case ProtocolAssembly.CmdCheckVoting:
                    ForEachPage(page => page.OnUpdeStatis(Word(hex, 0), Word(hex, 1), Word(hex, 2), Word(hex, 3), Word(hex, 4)));
                    break;
                case ProtocolAssembly.CmdEndSign:
                    // Passes the first word and the second word minus the first, so words 30 and
                    // 45 give 30 and 15; the other counts are zero.
                    ForEachPage(page => page.OnUpdeStatis(Word(hex, 0), Word(hex, 1) - Word(hex, 0), 0, 0, 0));
                    break;
                case ProtocolAssembly.CmdApplyWater:
                    string id = Word(hex, 0).ToString();
                    // The unit number is added even if it is already listed, and a cancel removes
                    // one occurrence.
                    WaterMsgLisg.Add(id);
                    ForEachPage(page => page.WaterdealWith(id));
                    MessageEvent?.Invoke(this, new TEventArgs(id));
                    BMainFrm mainFrm = RootNodeSingle.GetInstance().MainFrm;
                    if (mainFrm != null)
                    {
                        OnUi(mainFrm, mainFrm.WaterEvent);
                    }
                    break;
                case ProtocolAssembly.CmdCancelWater:
                    WaterMsgLisg.Remove(Word(hex, 0).ToString());
                    ForEachPage(page => page.ChangeWaterImage(Word(hex, 0).ToString()));
                    CancelWaterEvent?.Invoke(this, EventArgs.Empty);
                    break;
                case ProtocolAssembly.CmdAudioVolume:
                    // Every byte between the 8-character header and the last 4 characters is a
                    // volume, so a 20-character frame gives 4 values from characters 8 to 15.
                    string[] volumes = new string[(hex.Length - 12) / 2];
                    for (int i = 0; i < volumes.Length; i++)
                    {
                        volumes[i] = Convert.ToInt32(hex.Substring(8 + i * 2, 2), 16).ToString();
                    }
                    ForEachPage(page => page.OnAudioVolume(Ip, volumes));
                    break;
                default:
                    ForEachPage(page => page.OnDataRecv(hex));
                    break;
            }
        }

        private void OnBreakdown(string hex)
        {
            Dictionary<int, BackSendObj> faults;
            lock (m_BreakDownMicDict)
            {
                int micId = Word(hex, 0);
                if (State(hex))
                    m_BreakDownMicDict[micId] = new BackSendObj() { MicID = micId, Hex = hex };
                else
                    m_BreakDownMicDict.Remove(micId);
                // Pages receive a copy made under the lock, so later changes here do not reach the
                // dictionary they hold.
                faults = new Dictionary<int, BackSendObj>(m_BreakDownMicDict);
            }
            ForEachPage(page => page.MikeBreakdown(faults.Count > 0, faults));
        }

        /// <summary>
        /// 数据区第 index 个两字节数
        /// </summary>
        private static int Word(string hex, int index)
        {
            // Data starts at character 8 and each word is 4 hex characters, so Word(hex, 1) reads
            // characters 12 to 15.
            return Convert.ToInt32(hex.Substring(8 + index * 4, 4), 16);
        }

        /// <summary>
        /// 单元号之后的状态字节：01 为开
        /// </summary>
        private static bool State(string hex)
        {
            // Characters 12 and 13 are the byte right after the unit number in word 0.
            return hex.Substring(12, 2) == "01";
        }

        private void ForEachPage(Action<BDigForm> action)
        {
            // The node list is copied so it can change while callbacks are queued.
            foreach (IBaseNode node in m_Meet.ListNodes.ToArray())
            {
                BDigForm page = node as BDigForm;
                if (page != null)
                {
                    OnUi(page, () => action(page));
                }
            }
        }

        /// <summary>
        /// 已显示的窗口在其界面线程上执行，否则直接执行
        /// </summary>
        private static void OnUi(Control control, Action action)
        {
            // BeginInvoke queues the action without waiting, so the receive thread keeps reading;
            // a form without a handle runs the action on the calling thread.
            if (control.IsHandleCreated)
                control.BeginInvoke(action);
            else
                action();
        }
    }
}
