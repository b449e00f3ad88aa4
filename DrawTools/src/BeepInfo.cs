/*
 * Keeps one shared alarm object whose beeping flag, guarded by a lock on that object, lets
 * Buzzer.Start and Buzzer.Stop run only on a real change of state, so repeated start or stop calls
 * from several threads reach the buzzer once.
 */
namespace DrawTools
{
    /// <summary>
    /// 声光报警器（故障蜂鸣）。start 开始鸣响，stop 停止；已在鸣响时再 start、已停止时再 stop 不动作。
    /// </summary>
    public class BeepInfo
    {
        private static readonly BeepInfo instance = new BeepInfo();
        private bool beeping;

        public static BeepInfo getInstance()
        {
            return instance;
        }

        public void start()
        {
            lock (this)
            {
                if (beeping)
                    return;
                beeping = true;
                Buzzer.Start();
            }
        }

        public void stop()
        {
            lock (this)
            {
                if (!beeping)
                    return;
                beeping = false;
                Buzzer.Stop();
            }
        }
    }
}
