/*
 * Event data holding a single string, stored as given to the constructor.
 */
using System;

namespace Code
{
    /// <summary>
    /// MyEvent.GetEvent的参数（按钮状态改变）
    /// </summary>
    public class GEvengArg : EventArgs
    {
        public string str;

        public GEvengArg(string s)
        {
            str = s;
        }
    }
}
