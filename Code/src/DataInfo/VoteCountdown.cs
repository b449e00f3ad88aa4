/*
 * Raises EndVoteEvent once after a countdown set at construction, on a thread-pool thread, so UI
 * handlers must marshal back to their form. The discussion name is accepted but not stored.
 */
using System;
using System.Threading;

namespace Code.DataInfo
{
    /// <summary>
    /// 表决倒计时：Start 之后经过设定的时长引发一次 EndVoteEvent（在计时线程上），Dispose 取消。
    /// </summary>
    public class VoteCountdown : IDisposable
    {
        private readonly TimeSpan countdown;
        private Timer timer;

        public VoteCountdown(string discussionName, TimeSpan ts)
        {
            countdown = ts;
        }

        public event EventHandler EndVoteEvent;

        public void Start()
        {
            // An infinite period makes the timer fire only once, after countdown.
            timer = new Timer(state => EndVoteEvent?.Invoke(this, EventArgs.Empty), null, countdown, Timeout.InfiniteTimeSpan);
        }

        public void Dispose()
        {
            // Disposing before the due time stops the callback, and a second Dispose finds null
            // and does nothing.
            timer?.Dispose();
            timer = null;
        }
    }
}
