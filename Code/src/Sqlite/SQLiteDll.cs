/*
 * Writes two DLL files from embedded resource byte arrays into the application's startup folder.
 * File.Create overwrites any file already there, so each call replaces both DLLs with the embedded
 * copies.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Code.Sqlite
{
    /*SQLite的两个必须DLL文件的提取*/
    public class SQLiteDll
    {
        /// <summary>
        /// 将32位SQLite DLL文件写入程序目录
        /// </summary>
        public static void ChoseSqliteDllBySystem32Or64()
        {
            //32位
            using (FileStream fsWrite = File.Create(Application.StartupPath + "\\System.Data.SQLite.dll"))
            {
                // Despite the method name, only the 32-bit resources are written; Count() here is
                // the byte array's length, so the whole resource is written.
                fsWrite.Write(Properties.Resources.B32System_Data_SQLite, 0, Properties.Resources.B32System_Data_SQLite.Count());
            }

            using (FileStream fsWrite = File.Create(Application.StartupPath + "\\System.Data.SQLite.Linq.dll"))
            {
                fsWrite.Write(Properties.Resources.B32System_Data_SQLite_Linq, 0, Properties.Resources.B32System_Data_SQLite_Linq.Count());
            }
        }
    }
}
