using System;
using System.Collections.Concurrent;

namespace DrawTools
{
    /// <summary>
    /// 会议运行中各页面共用的状态：发言申请列表、声光报警开关、发言控制、最近一次表决的议题和类型、
    /// 签到是否刷 IC 卡。
    /// </summary>
    public class BackSendInfo
    {
        private static readonly BackSendInfo instance = new BackSendInfo();

        public static BackSendInfo getInstance()
        {
            return instance;
        }

        /// <summary>
        /// 发言申请（单元号 → 申请），由座位的等待、开话筒状态维护，DrawApplyList 显示
        /// </summary>
        public ConcurrentDictionary<int, ApplyInfo> ApplyInfoMap = new ConcurrentDictionary<int, ApplyInfo>();
        public bool IsNeedICSign;
        /// <summary>
        /// 最近一次开始的投票、选举、评级的议题名
        /// </summary>
        public string LastDiscussionName = "";
        /// <summary>
        /// 最近一次退出的表决类型："投票"、"选举"、"评级"
        /// </summary>
        public string LastVoteMode = "";
        /// <summary>
        /// 声光报警开关（DrawBeepBtn）
        /// </summary>
        public bool OpenBeep;
        public bool OpenSpeakCtrl;
        public TimeSpan SpeakCloseTime;
    }
}
