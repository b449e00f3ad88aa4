/*
 * Keeps a per-project text file in the startup folder, named after the current project from
 * RootNodeSingle, where lines are appended, read back in full, and later deleted. The project name
 * is looked up on every call, so each method works on the file of whichever project is current at
 * that moment. The instance arrays list option keys for the vote, election and rating modes, and
 * each list ends with IsWater; the static strings hold the mode header texts.
 */
using System.IO;
using System.Windows.Forms;

namespace Code
{
    public class VoteTempfile
    {
        /*
         * 文件位置为程序运行路径+ProjectName.txt
         * 
        */
        public static void WriteTempfile(string str)
        {
            try
            {
                // The file is placed inside the startup folder.
                StreamWriter sw = File.AppendText(Path.Combine(Application.StartupPath, RootNodeSingle.GetInstance().ProjectName + ".txt"));
                sw.WriteLine(str);
                sw.Close();
            }
            catch
            { }           
        }
        public static void DeleteTempfile() {
            //删除Tempfile目录下所有txt文件
            try
            {
                // The file written by WriteTempfile is removed, then txt files under Tempfile.
                File.Delete(Path.Combine(Application.StartupPath, RootNodeSingle.GetInstance().ProjectName + ".txt"));
                DirectoryInfo folder = new DirectoryInfo(Application.StartupPath + "\\Tempfile\\");
                foreach (FileInfo file in folder.GetFiles("*.txt"))
                {
                    file.Delete();
                }
            } catch{
            }
        }
        public static string[] ReadTempfile() {
            //判断是否存在
            //存在就读取所有行
            //否则返回null
            string[] str = null;
            // Returns null rather than an empty array when the project file is absent, so callers
            // must check for null.
            if (File.Exists(Path.Combine(Application.StartupPath, RootNodeSingle.GetInstance().ProjectName + ".txt")))
            {
                str = File.ReadAllLines(Path.Combine(Application.StartupPath, RootNodeSingle.GetInstance().ProjectName + ".txt"));
            }
            return str;
        }


        //当模式为表决投票时候相关的临时文件写入
        public string[] VoteChoose = new string[] { "approval", "abstain", "against", "IsWater" };
        public string[] SelectChoose = new string[] { "FirstSelect", "SecondSelect", "ThirdSelect", "FourthSelect", "FifthSelect", "IsWater" };
        public string[] RatingChoose = new string[] { "FirstRat", "SecondRat", "ThridRat", "FourthRat", "FifthRat", "IsWater" };

        public static string VoteMode = "模式,投票";
        public static string SelectMode = "模式,选举";
        public static string RatingMode = "模式,评级";
        public static string SignMode = "模式，签到";
       
    }
}
