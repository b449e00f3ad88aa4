/*
 * Carries the newly selected meeting node to the handlers of a selection-changed event.
 */
using System;

namespace Code.DataInfo
{
    /// <summary>
    /// 选中会议改变的事件参数
    /// </summary>
    public class MeetInfoEventArgs : EventArgs
    {
        public MeetNode MeetInfo;

        public MeetInfoEventArgs(MeetNode meetInfo)
        {
            MeetInfo = meetInfo;
        }
    }
}
