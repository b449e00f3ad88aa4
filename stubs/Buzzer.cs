// Stand-in for the desk's fault buzzer, a sound device (the PC's alarm speaker) that sounds while a
// microphone fault is reported and the alarm switch is on. There is no such device here: this one
// only records when it was switched on and off, in order. Compiled into DrawTools (BeepInfo).
using System;
using System.Collections.Generic;

namespace DrawTools
{
    public static class Buzzer
    {
        /// <summary>
        /// "start" and "stop", one entry each time the buzzer is switched.
        /// </summary>
        public static readonly List<string> Switched = new List<string>();

        public static bool Sounding { get; private set; }

        public static void Start()
        {
            lock (Switched)
            {
                Sounding = true;
                Switched.Add("start");
            }
        }

        public static void Stop()
        {
            lock (Switched)
            {
                Sounding = false;
                Switched.Add("stop");
            }
        }
    }
}
