/*
 * Sets up a log4net file appender in code when the class is first used, and exposes two helpers
 * that write to it: exceptions at Error level with their stack, and plain messages at Info level.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace Code
{
    /// <summary>
    /// 日志：经 log4net 写入程序目录下的 log.txt（在代码中配置，无配置文件）。
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// This is initialized when the class is first used, so logging is configured on the first
        /// WriteLog call.
        /// </summary>
        private static readonly ILog log = CreateLog();

        private static ILog CreateLog()
        {
            // Each entry holds the date, thread, padded level and message, then a newline and the
            // exception text if there is one.
            PatternLayout layout = new PatternLayout("%date [%thread] %-5level %message%newline%exception");
            layout.ActivateOptions();
            FileAppender appender = new FileAppender();
            appender.File = Path.Combine(Application.StartupPath, "log.txt");
            // Existing log.txt content is kept, and new entries are appended in UTF-8.
            appender.AppendToFile = true;
            appender.Encoding = Encoding.UTF8;
            appender.Layout = layout;
            appender.ActivateOptions();
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(LogHelper).Assembly), appender);
            return LogManager.GetLogger(typeof(LogHelper));
        }

        public static void WriteLog(Exception ex)
        {
            log.Error(ex.Message, ex);
        }

        public static void WriteLog(string msg)
        {
            log.Info(msg);
        }
    }
}
