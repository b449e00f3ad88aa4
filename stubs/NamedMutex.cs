// Stand-in for the system-wide named mutex (System.Threading.Mutex with a name) that Program.Main
// uses to refuse a second copy: under Mono a named mutex is seen only inside its own process.
// Declared in namespace CaldeLio so Program.cs binds to it; it holds an exclusive flock(2) on a
// file named after the mutex in the temp folder, which the system releases when the process ends.
using System.IO;
using System.Runtime.InteropServices;

namespace CaldeLio
{
    internal class Mutex
    {
        private const int O_RDWR = 0x2;
        private const int O_CREAT = 0x40;
        private const int LOCK_EX = 2;
        private const int LOCK_NB = 4;

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags, int mode);

        [DllImport("libc", SetLastError = true)]
        private static extern int flock(int fd, int operation);

        /// <summary>The open file whose lock is the mutex; kept for the life of the process.</summary>
        private readonly int fd;

        public Mutex(bool initiallyOwned, string name, out bool createdNew)
        {
            fd = open(Path.Combine(Path.GetTempPath(), name + ".mutex"), O_RDWR | O_CREAT, 438);
            createdNew = fd >= 0 && flock(fd, LOCK_EX | LOCK_NB) == 0;
        }
    }
}
