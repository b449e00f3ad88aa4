namespace NetCommunicate
{
    /// <summary>
    /// 主机协议指令组装。每条指令是一帧大写十六进制文本：
    /// LLLL CMD 数据 FCFC，LLLL = LLLL 之后的字节数（含 FCFC），CMD 两字节，单元号 IIII 两字节。
    /// 与 UnitManagement / TouchScreenAdvancedSettings / UnitRegistrationUpgrade 里手写的
    /// 0600、0500、002E、002D 指令同一格式。
    ///
    /// 主机发来的帧（MyNetClient 按同一格式解析并分发）：
    ///   0001 CCCC     应答：主机已收到指令 CCCC
    ///   0010 IIII SS  话筒开(01)/关(00)          → 页面 OnMicAction(hex)
    ///   0011 IIII SS  申请发言等待(01)/撤销(00)   → 页面 OnMicAction(hex)
    ///   0014 IIII SS  单元在线(01)/离线(00)       → 页面 OnMiconline(在线, hex)
    ///   0015 IIII SS  话筒故障(01)/恢复(00)       → 页面 MikeBreakdown(有故障, 故障表)
    ///   0016 IIII SS  单元签到(01)/取消签到(00)   → 页面 OnMicSignAction / OnMicUnSignAction(id)
    ///   0021 IIII KK  单元按表决键 KK(1..5)       → 页面 OnMickFunction(id, KK)
    ///   0022 5×NNNN   表决统计：键 1..5 的票数     → 页面 OnUpdeStatis
    ///   0025 NNNN TTTT 签到统计：已签到、应到      → 页面 OnUpdeStatis(已签到, 未签到, 0, 0, 0)
    ///   0042 IIII     单元申请茶水                → WaterMsgLisg、页面 WaterdealWith(id)、MessageEvent、MainFrm.WaterEvent
    ///   0043 IIII     单元取消茶水                → WaterMsgLisg、页面 ChangeWaterImage(id)、CancelWaterEvent
    ///   0050 16×VV    16 路音量（0..15）          → 页面 OnAudioVolume(ip, volumes)
    ///   h5ll SS ...   单元对 0500 指令的回复（单元号高 4 位、5、低 8 位，同 002E 的单元号排法）
    ///                 → UnitRegistrationUpgrade.RefreshUnitCodeList
    ///   其他          → 页面 OnDataRecv(hex)
    /// </summary>
    public static class ProtocolAssembly
    {
        public const string Acknowledge = "0001";
        public const string CmdTurnID = "0010";
        public const string CmdWaitUnitOpenMic = "0011";
        public const string CmdShowGreenLight = "0012";
        public const string CmdRestoreIndicatorLight = "0013";
        public const string CmdMicOnline = "0014";
        public const string CmdMicBreakdown = "0015";
        public const string CmdMicSign = "0016";
        public const string CmdVoteMode = "0020";
        public const string CmdEnterVoting = "0021";
        public const string CmdCheckVoting = "0022";
        public const string CmdQuitVoting = "0023";
        public const string CmdEnterSign = "0024";
        public const string CmdEndSign = "0025";
        public const string CmdMikeRight = "0026";
        public const string CmdAgnfC = "0030";
        public const string CmdVoiceInfrared = "0031";
        public const string CmdVotingSet = "0032";
        public const string CmdLanguageSet = "0033";
        public const string CmdShowMode = "0034";
        public const string CmdEnableOpenMic = "0035";
        public const string CmdForbident = "0036";
        public const string CmdICMode = "0037";
        public const string CmdNeedICCard = "0038";
        public const string CmdWaterServer = "0039";
        public const string CmdSpeaker = "003A";
        public const string CmdMicMode = "003B";
        public const string CmdApplyWaterDealWith = "0040";
        public const string CmdApplyWaterCancel = "0041";
        public const string CmdApplyWater = "0042";
        public const string CmdCancelWater = "0043";
        public const string CmdUpdateNameOffice = "0044";
        public const string CmdApplyICUpdate = "0045";
        public const string CmdUnitMessage = "0046";
        public const string CmdAudioVolume = "0050";
        public const string CmdUnitDisplay = "0600";
        public const string CmdUnitFunction = "0500";
        public const string CmdLoginCheck = "002E";
        public const string CmdICCard = "002D";

        //表决模式，与 EnterVoting 拼在一起发送
        public static string VoteMode = Frame(CmdVoteMode, "01");
        public static string ElectionMode = Frame(CmdVoteMode, "02");
        public static string RatingMode = Frame(CmdVoteMode, "03");
        public static string EnterVoting = Frame(CmdEnterVoting, "");
        public static string CheckVoting = Frame(CmdCheckVoting, "");
        public static string QuitVoting = Frame(CmdQuitVoting, "");
        public static string EndSign = Frame(CmdEndSign, "");
        //座牌显示：姓名、职务、均显示
        public static string ShowName = Frame(CmdShowMode, "01");
        public static string ShowOffice = Frame(CmdShowMode, "02");
        public static string ShowBoth = Frame(CmdShowMode, "03");
        public static string OpenWaterServer = Frame(CmdWaterServer, "01");
        public static string CloseWaterServer = Frame(CmdWaterServer, "00");
        public static string OpenSpeaker = Frame(CmdSpeaker, "01");
        public static string CloseSpeaker = Frame(CmdSpeaker, "00");
        //IC 卡模式：IC 卡更新 / IC 服务器
        public static string OpenICUpdate = Frame(CmdICMode, "01");
        public static string ICServer = Frame(CmdICMode, "00");
        public static string NeedICCard = Frame(CmdNeedICCard, "01");
        public static string NoNeedICCard = Frame(CmdNeedICCard, "00");
        //禁止发言
        public static string Forbident = Frame(CmdForbident, "01");
        //申请即开话筒
        public static string EnableOpenMic = Frame(CmdEnableOpenMic, "01");

        /// <summary>
        /// 组帧：长度 + 指令 + 数据 + FCFC
        /// </summary>
        public static string Frame(string cmd, string data)
        {
            string body = cmd + data + "FCFC";
            return ConverHex.ConverToHex(4, body.Length / 2) + body;
        }

        /// <summary>
        /// 单元权限：micCode 三位十六进制单元号（"FFF" 为全部），right 一位权限码，
        /// 按 002E/002D 的排法放成 h right ll
        /// </summary>
        public static string MikeRight(string micCode, string right)
        {
            return Frame(CmdMikeRight, micCode.Substring(0, 1) + right + micCode.Substring(1, 2));
        }

        /// <summary>
        /// 音频处理开关：1/2 AGC，3/4 ANC，5/6 AFC
        /// </summary>
        public static string AgnfC(string v)
        {
            return Frame(CmdAgnfC, "0" + v);
        }

        /// <summary>
        /// 音量：v 两位十六进制级数，t 通道（1 输入、2 高音、3 低音、4 输出、5 红外）
        /// </summary>
        public static string Voice_Infrared(string v, string t)
        {
            return Frame(CmdVoiceInfrared, "0" + t + v);
        }

        /// <summary>
        /// 表决设置：两位，首位"首次按键有效"，次位"先签到后表决"
        /// </summary>
        public static string VotingSet(string v)
        {
            return Frame(CmdVotingSet, v);
        }

        /// <summary>
        /// 传声器模式：两位，首位模式（0–3），次位最大发言人数
        /// </summary>
        public static string MicModeSet(string v)
        {
            return Frame(CmdMicMode, v);
        }

        /// <summary>
        /// 主机语言：0 中文，1 英文
        /// </summary>
        public static string LanguageSet(string v)
        {
            return Frame(CmdLanguageSet, "0" + v);
        }

        public static string TurnID(int id, bool on)
        {
            return Frame(CmdTurnID, ConverHex.ConverToHex(4, id) + OnOff(on));
        }

        /// <summary>
        /// 同意(true)/拒绝(false)等待中的发言申请
        /// </summary>
        public static string WaitUnitOpenMic(int id, bool on)
        {
            return Frame(CmdWaitUnitOpenMic, ConverHex.ConverToHex(4, id) + OnOff(on));
        }

        public static string ShowGreenLight(int id)
        {
            return Frame(CmdShowGreenLight, ConverHex.ConverToHex(4, id));
        }

        public static string RestoreIndicatorLight(int id)
        {
            return Frame(CmdRestoreIndicatorLight, ConverHex.ConverToHex(4, id));
        }

        /// <summary>
        /// 开始签到，n 为三位十六进制应到人数
        /// </summary>
        public static string EnterSign(string n)
        {
            return Frame(CmdEnterSign, "0" + n);
        }

        public static string ApplyWaterDealWith(int id)
        {
            return Frame(CmdApplyWaterDealWith, ConverHex.ConverToHex(4, id));
        }

        public static string ApplyWaterCancel(int id)
        {
            return Frame(CmdApplyWaterCancel, ConverHex.ConverToHex(4, id));
        }

        /// <summary>
        /// 座牌姓名职务：id 四位十六进制，name、office 各 16 字节（ConverHex.ConverToGBK）
        /// </summary>
        public static string UpdateNameOffice(string id, string name, string office)
        {
            return Frame(CmdUpdateNameOffice, id + name + office);
        }

        /// <summary>
        /// 发给单元的短消息（座位菜单“发送消息”）：单元号四位十六进制，文字按 GBK 编码，不定长
        /// </summary>
        public static string UnitMessage(int id, string text)
        {
            byte[] bytes = System.Text.Encoding.GetEncoding("GBK").GetBytes(text);
            return Frame(CmdUnitMessage, ConverHex.ConverToHex(4, id) + ConverHex.ByteToHexStr(bytes, 0, bytes.Length));
        }

        /// <summary>
        /// IC 卡信息更新，micCode 三位十六进制单元号
        /// </summary>
        public static string ApplyICUpdate(string micCode)
        {
            return Frame(CmdApplyICUpdate, "0" + micCode);
        }

        private static string OnOff(bool on)
        {
            return on ? "01" : "00";
        }
    }
}
