namespace NetCommunicate
{
    /// <summary>
    /// 单元桌牌显示的信息（页面 GetMikeInfo 收集，连接后由 MyNetClient 发给各单元）
    /// </summary>
    public class ShowData
    {
        public int MicID;
        public string Name;
        public string Office;
    }
}
