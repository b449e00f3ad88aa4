/*
 * Starts the application. A process without administrator rights relaunches itself with elevation
 * and quits. An elevated process allows only one running instance through a named mutex, prepares
 * a temporary directory and the SQLite library, and installs global exception handlers. It then
 * passes the command-line arguments to the main form as a file path, sets the UI language and
 * checks registration before running the main form. Spaces inside arguments are swapped for '^'
 * before the relaunch and swapped back after it, so each argument arrives whole.
 */
using Code;
using Code.DigFrm;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

namespace CaldeLio
{
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the named mutex stays referenced for the life of the process.
        /// While it exists, a later instance gets createdNew as false.
        /// </summary>
        public static Mutex mutex;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] arg)
        {
            WindowsIdentity current = WindowsIdentity.GetCurrent();
            Application.EnableVisualStyles();
            WindowsPrincipal principal = new WindowsPrincipal(current);
            // Non-administrators never reach the rest of Main. They start a copy of this
            // executable with the runas verb and return.
            if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = Application.ExecutablePath;
                // Each space inside an argument becomes '^' so the argument is not split when all
                // of them are joined with spaces. For example, "my file.db" is passed as
                // "my^file.db".
                startInfo.Arguments = string.Join(" ", Array.ConvertAll(arg, a => a.Replace(' ', '^')));
                startInfo.Verb = "runas"; // 以管理员身份重启动
                try
                {
                    Process.Start(startInfo);
                }
                catch (Win32Exception)
                {
                    // The elevation prompt was declined or could not start; this instance just ends.
                }
                // No message loop runs yet, so Main simply returns after this line. The process
                // ends whether or not the elevated copy started.
                Application.Exit();
            }
            else
            {
                if (arg != null && arg.Length > 0)
                {
                    for (int i = 0; i < arg.Length; i++)
                    {
                        // Undoes the escaping done before the relaunch, so "my^file.db" becomes
                        // "my file.db" again. A '^' that was already in the original argument also
                        // comes back as a space.
                        arg[i] = arg[i].Replace('^', ' ');
                    }
                }

                //屏蔽 ActiveX不允许跨线程调用
                Control.CheckForIllegalCrossThreadCalls = false;
                bool createdNew = true;
                mutex = new Mutex(false, "CaldeLio", out createdNew);
                // Another process already owns the mutex name. After the warning, Environment.Exit
                // in the finally block ends the process even though Application.Exit has no
                // message loop to stop here.
                if (!createdNew)
                {
                    System.Windows.Forms.MessageBox.Show("The system is already running", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    try
                    {
                        Application.Exit();

                    }
                    finally
                    {
                        Environment.Exit(0);
                    }

                }

                Utility.CreateTmpDirectory();


                //选择使用哪一个调用，System32 or system64
                Code.Sqlite.SQLiteDll.ChoseSqliteDllBySystem32Or64();


                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                //启动捕获未捕获的异常
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                // Attached before any form is created, so exceptions raised while MainForm starts
                // also reach these handlers.
                Application.ThreadException += Application_ThreadException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                if (arg != null && arg.Length > 0)
                {
                    for (int i = 0; i < arg.Length; i++)
                    {
                        // Arguments are appended with no separator, so the args "a" and "b" yield
                        // "ab".
                        MainForm.filePath += arg[i];
                    }
                }

                //1、设置语言
                LanguageHelper.LANG = System.Globalization.CultureInfo.InstalledUICulture.Name;
                LanguageHelper.SetLang(LanguageHelper.LANG, null, typeof(MainForm), true);

                //2、加载注册文件到静态变量中

                //判断是否已经注册，如果已经注册则不需要弹出注册窗口
                RegisterUtil.LoadSoftKey();
                ValidObj validObj = null;
                if (RegisterUtil.hasSoftKey)
                {
                    validObj = RegisterUtil.ReadSoftKey();
                    if (validObj != null && validObj.IsValidSuccess)
                    {
                        Role.SelfRole.getInstance().RoleString = validObj.RoleList;
                       
                    }
                }

                if (validObj == null || (!validObj.IsValidSuccess))
                {
                    ValidObj validObj2 = RegisterUtil.RegeditHasAndCompare();
                    Role.SelfRole.getInstance().RoleString = validObj2.RoleList;
                    // The registry result is stored on the root node when it validated or when its
                    // ValidTime year is 2018 or later, so an unvalidated result may still be
                    // stored.
                    if (validObj2.IsValidSuccess || validObj2.ValidTime.Year >= 2018)
                    {
                        RootNodeSingle.GetInstance().ValidObj = validObj2;
                    }

                    if (!validObj2.IsValidSuccess)
                    {
                        RegisterWindow rWin = new RegisterWindow();
                        rWin.MaskTopMost = true;
                        DialogResult result = rWin.ShowDialog();
                        // Closing or cancelling the registration window ends the process before
                        // the main form exists.
                        if (result != DialogResult.OK)
                        {
                            Environment.Exit(0);
                        }
                    }
                }

                // Minimums are set before maximums because SetMaxThreads rejects values below the
                // current minimum. Here 100 worker and 2 I/O threads stay above the 20 and 1 set
                // first.
                ThreadPool.SetMinThreads(20, 1);
                ThreadPool.SetMaxThreads(100, 2);
                Application.Run(new MainForm());
            }
        }

        /// <summary>
        /// 获取上一个运行的进程
        /// </summary>
        /// <returns></returns>
        static Process GetExistProcess()
        {
            // Matches other processes by process name. The first one that is not the current
            // process is returned, or null when there is none.
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
            foreach (Process process in processes)
            {

                //跳过当前进程
                if (process.Id == currentProcess.Id)
                {
                    continue;
                }
                //or just return the first value in the list
                else
                {
                    return process;
                }
            }
            return null;
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            if (ex != null)
            {
                // These two exception types are dropped without a log entry or a message. Any
                // other exception is logged and shown, and the application keeps running.
                if (ex is System.InvalidOperationException
                      || ex is System.ObjectDisposedException)
                {
                    return;//控制未消失时，关闭会出出这样的异常。
                }

                LogHelper.WriteLog(ex);
                System.Windows.Forms.MessageBox.Show("Program" + ex.ToString());
            }
        }


        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception. A non-Exception object casts to null and
            // is ignored.
            Exception ex = e.ExceptionObject as Exception;
            if (ex != null)
            {
                if (ex is System.InvalidOperationException
                    || ex is System.ObjectDisposedException)
                {
                    return;//控制未消失时，关闭会出出这样的异常。
                }

                LogHelper.WriteLog(ex);
                System.Windows.Forms.MessageBox.Show("Program" + ex.ToString());
            }
        }
    }

}
