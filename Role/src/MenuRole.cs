namespace Role
{
    /// <summary>
    /// 菜单权限
    /// </summary>
    public enum MenuRole
    {
        /// <summary>
        /// 设置
        /// </summary>
        SETUP = 2,

        /// <summary>
        /// 传声器
        /// </summary>
        MIC = 3,

        /// <summary>
        /// 表决器
        /// </summary>
        VOTE = 4,

        /// <summary>
        /// 摄像机
        /// </summary>
        CAM = 5,

        /// <summary>
        /// 同传
        /// </summary>
        INTERP = 6,

        /// <summary>
        /// 会议管理
        /// </summary>
        IC = 7,

        /// <summary>
        /// 系统维护
        /// </summary>
        SERVICE = 8,

        /// <summary>
        /// 数据备份
        /// </summary>
        BACKUP = 9,

        COPY_DRAW_HOST = 10,
        Menu_Manage_Base = 11,
        Meeting_Manage_Current = 12,
        Meeting_Real_Control = 13,
        Volume = 14,
        SpeechAll = 15,
        ConfigurationVoiceData = 16,


    }
}
