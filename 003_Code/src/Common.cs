using Code.DataInfo;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Code
{
    public class Common
    {
        //授权相关
        public static int One_weight = 0;//职务等级1秘书专家
        public static int Two_weight = 0;//职务等级2，主持人
        public static int Three_weight = 0;//职务等级3，主席
        public static int Four_weight = 0;//职务等级4，发言人
        public static int Five_weight = 0;//职务等级5，记录员
        public static MeetNode UnitInformation = null;
        public static List<string> FontSizeList = new List<string>();
        public static string UserRights = string.Empty; //用户类型  录入员 专家  表决人 主持人 主席
        public static bool WhetherToCustomize = false;
        /// <summary>
        /// Starts true, unlike WhetherToCustomize.
        /// </summary>
        public static bool WhetherToSkipUnconditionally = true;
    }
}
