/*
 * Bundles values for meeting events; the MyEvent methods fill only infoid and str.
 */
using System;

namespace Code.DataInfo
{
    /// <summary>
    /// 会议事件参数：信息id、会议名、页面名、文本
    /// </summary>
    public class MyEventArgs : EventArgs
    {
        public int infoid;
        public string meetname;
        public string pagename;
        public string str;
    }
}
