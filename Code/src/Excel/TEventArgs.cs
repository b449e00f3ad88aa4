/*
 * Carries one string to subscribers of MyNetClient's events: a connection state word or a unit
 * number.
 */
using System;

namespace Excel.EventClass
{
    /// <summary>
    /// 网络事件参数：EventInfo 为事件内容（连接状态文字，或单元号）
    /// </summary>
    public class TEventArgs : EventArgs
    {
        public string EventInfo;

        public TEventArgs(string info)
        {
            EventInfo = info;
        }
    }
}
