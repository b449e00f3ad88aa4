/*
 * One shared instance relays page-copy and status-bar requests. Callers invoke the On methods, and
 * any subscribed handlers receive them; with no subscribers, nothing happens.
 */
using System;
using Code.DataInfo;

namespace Code
{
    /// <summary>
    /// 全局消息：复制页面，主窗口状态栏文字
    /// </summary>
    public class Showinfo
    {
        public static Showinfo _showinf = new Showinfo();

        /// <summary>
        /// 复制会议中的页面（meetname, pagename）
        /// </summary>
        public event MyEventHandler CopyMeetPage;

        /// <summary>
        /// 设置主窗口状态栏文字（标签名，文字）
        /// </summary>
        public event Action<string, string> SetMainStatusBarLabel;

        public void OnCopyMeetPage(string meetname, string pagename)
        {
            // Both names are packed into MyEventArgs, with this instance as the sender.
            CopyMeetPage?.Invoke(this, new MyEventArgs { meetname = meetname, pagename = pagename });
        }

        public void OnSetMainStatusBarLabel(string name, string text)
        {
            SetMainStatusBarLabel?.Invoke(name, text);
        }
    }
}
