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
        public static void AnalyzeGroupDataStructList() { throw new System.NotImplementedException(); }
        public static List<AvatarImageClass> AvatarImageClassData;
        public static string CharacterToSixteenInlets(string s) { throw new System.NotImplementedException(); }
        /// <summary>
        /// 主机是否已连接（MyNetClient 连接、断开时更新）
        /// </summary>
        public static bool ConnectionStatus;
        public static UserAuthorityStructureClass CurrentLoginName;
        public static string CurrentMode;
        public static string CurrentOperationMode;
        public static void DeleteUsersDelegateFunc(List<int> ids) { throw new System.NotImplementedException(); }
        public static string GenerateSpecifiedCode(string micId) { throw new System.NotImplementedException(); }
        public static int GetCuurrentSecondaryLevelID() { throw new System.NotImplementedException(); }
        public static string GetUnitName(int i) { throw new System.NotImplementedException(); }
        public static List<GroupDataStruct> GroupDataStructList;
        public static List<MicroDefinitionStatus> MicroDefinitionStatusesData;
        public static string OneSignIndicates;
        public static string TwoSignIndicates;
        public static string ThreeSignIndicates;
        public static UserInformationdetails QueryUserInformationDelegateFunc(int micId) { throw new System.NotImplementedException(); }
        public static List<int> SelectTheMicrophoneID;
        /// <summary>
        /// 待发给主机的十六进制指令，连接后由 MyNetClient 依次发送
        /// </summary>
        public static List<string> SendDataList = new List<string>();
        public static List<SpeakingIDRecord> SpeakingIDRecordList;
        public static int SpeakingListColumns;
        public static SpeakingListSettingsClass SpeakingListSettingsData;
        public static void SwitchManagement(bool b) { throw new System.NotImplementedException(); }
        public static void SwitchManagement_status(bool b) { throw new System.NotImplementedException(); }
        public static void SwitchOrdinary(bool b) { throw new System.NotImplementedException(); }
        public static void SwitchOrdinary_status(bool b) { throw new System.NotImplementedException(); }
        public static void SwitchingProject(bool b) { throw new System.NotImplementedException(); }
        public static void SwitchingProject_status(bool b) { throw new System.NotImplementedException(); }
        public static List<IDListClass> TouchScreenIDList;
        public static List<TouchScreenManagement> TouchScreenManagementData;
        public static List<UserAuthorityStructureClass> UserAuthorityStructureData;
        public static bool isExitedOrNot;
    }
}
