namespace NetCommunicate
{
    /// <summary>
    /// 单元回报的故障（MyNetClient 按单元号保存，交给页面 MikeBreakdown）
    /// </summary>
    public class BackSendObj
    {
        public int MicID;
        /// <summary>
        /// 单元回报的原始帧
        /// </summary>
        public string Hex;
    }
}
