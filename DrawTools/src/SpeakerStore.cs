/*
 * Times one speaker: Start resets a Stopwatch and starts a thread-pool Timer that every second
 * formats the elapsed time into ShowDateTime and asks the canvas to repaint; Stop halts both.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace DrawTools
{
    /// <summary>
    /// 一位发言人的发言计时：Start 从零开始计时，每秒更新 ShowDateTime（"分:秒"）并重画画布，Stop 停止。
    /// </summary>
    public class SpeakerStore
    {
        private readonly DrawArea drawArea;
        private readonly Stopwatch watch = new Stopwatch();
        private Timer timer;

        public bool IsMaster;
        public string Name;
        public string Sex;
        public string ShowDateTime = "00:00";

        public SpeakerStore(DrawArea drawArea, int micId, string name, string sex, bool isMaster)
        {
            this.drawArea = drawArea;
            Name = name;
            Sex = sex;
            IsMaster = isMaster;
        }

        public void Start()
        {
            watch.Restart();
            ShowDateTime = "00:00";
            timer = new Timer(Tick, null, 1000, 1000);
        }

        public void Stop()
        {
            watch.Stop();
            timer?.Dispose();
            timer = null;
        }

        private void Tick(object state)
        {
            TimeSpan t = watch.Elapsed;
            // Minutes are total minutes, so 75 s gives 01:15 and 125 min 5 s gives 125:05.
            ShowDateTime = ((int)t.TotalMinutes).ToString("00") + ":" + t.Seconds.ToString("00");
            if (drawArea != null && drawArea.IsHandleCreated && !drawArea.IsDisposed)
            {
                // The timer runs on a pool thread, so Refresh is queued onto the UI thread with
                // BeginInvoke, and only while the control's handle exists and it is not disposed.
                drawArea.BeginInvoke(new Action(drawArea.Refresh));
            }
        }
    }
}
