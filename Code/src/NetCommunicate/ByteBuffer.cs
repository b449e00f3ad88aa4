/*
 * Holds static flags shared between batch senders and MyNetClient's receive thread. A batch sender
 * clears a flag and waits. When the host acknowledges a command, Dispatch passes its four-digit
 * code to Acknowledge, which sets the matching flags true again.
 */
namespace NetCommunicate
{
    /// <summary>
    /// 批量指令的应答开关：UnitManagement 的批量发送把开关置 false 后发一条指令，
    /// 等主机应答（MyNetClient 收到 0001 应答帧）把开关置回 true 再发下一条
    /// </summary>
    public static class ByteBuffer
    {
        public static bool ListofOnebyoneFlag;
        public static bool ListCloseICIDFlag;
        public static bool ListCloseLoginIDFlag;
        public static bool ListOpenICIDFlag;
        public static bool ListOpenLoginIDFlag;
        public static bool ListSetLoginNmaeFlag;
        /// <summary>
        /// 批量注册开关：打开时 Common.SendDataList 里排队的指令拼接成一次发送
        /// </summary>
        public static bool SplicingCodeStatus;

        /// <summary>
        /// 主机应答了指令 cmd：放开等待该指令的批量开关
        /// </summary>
        public static void Acknowledge(string cmd)
        {
            // Login-check and IC-card acknowledgements release both their open and close flags;
            // any code not listed leaves every flag unchanged.
            switch (cmd)
            {
                case ProtocolAssembly.CmdUnitDisplay:
                    ListofOnebyoneFlag = true;
                    break;
                case ProtocolAssembly.CmdUnitFunction:
                    ListSetLoginNmaeFlag = true;
                    break;
                case ProtocolAssembly.CmdLoginCheck:
                    ListOpenLoginIDFlag = true;
                    ListCloseLoginIDFlag = true;
                    break;
                case ProtocolAssembly.CmdICCard:
                    ListOpenICIDFlag = true;
                    ListCloseICIDFlag = true;
                    break;
            }
        }
    }
}
