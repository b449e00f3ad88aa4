/*
 * Holds application-wide static state shared by the meeting windows: group, speaking and
 * touch-screen unit lists, display settings, the login mode and a queue of hex commands for the
 * host. Several members are delegates or properties that reach the current meeting through
 * RootNodeSingle. They use either its database, for user lookup and deletion, or its main form,
 * for the page id and the UI refresh on a mode switch. CharacterToSixteenInlets turns unit text
 * into big-endian UTF-16 hex, and GenerateSpecifiedCode frames that text with the unit's
 * TouchScreenManagementData entry. Because everything is static, every window reads and changes
 * the same lists.
 */
using Code.DataInfo;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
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
        public static bool WhetherToSkipUnconditionally = true;
        /// <summary>
        /// 按发言组成员表重排发言记录的组：每个发言者取其所在组（不在任何组时为 0 组）的编号、模式、倒计时和颜色
        /// </summary>
        public static void AnalyzeGroupDataStructList()
        {
            foreach (SpeakingIDRecord record in SpeakingIDRecordList)
            {
                // A unit listed in several groups takes the first group in list order. A unit in
                // no group falls back to group 0, and the record is skipped only when no group 0
                // exists.
                GroupDataStruct group = GroupDataStructList.FirstOrDefault(g => g.group_memberlist.Contains(record.MicID))
                    ?? GroupDataStructList.FirstOrDefault(g => g.group_id == 0);
                if (group == null) continue;
                record.GroupID = group.group_id;
                record.GroupMode = group.group_mode;
                record.GroupCountdown = group.group_countdown;
                record.Group_Color = group.group_color;
            }
        }
        /// <summary>
        /// 触屏单元头像 0..8：程序目录 Built-in-avatar 下的图片；自定义过的头像为 custom&lt;n&gt;.png（AvatarDefault = 0），
        /// 其余为内置的 &lt;n&gt;.jpg（AvatarDefault = 1）
        /// </summary>
        public static List<AvatarImageClass> AvatarImageClassData = Enumerable.Range(0, 9).Select(i =>
        {
            // The file check runs once, when this static field is initialized, and the list is not
            // rebuilt here.
            bool custom = File.Exists(Path.Combine(UnitArt.Folder("Built-in-avatar"), "custom" + i + ".png"));
            return new AvatarImageClass { AvatarImageID = i, ImageName = custom ? "custom" + i + ".png" : i + ".jpg", AvatarDefault = custom ? 0 : 1 };
        }).ToList();
        /// <summary>
        /// 文字转为发给触屏单元的十六进制文本：Unicode（UTF-16，高字节在前，与帧里其他字段一致），每字节两个大写字符
        /// </summary>
        public static string CharacterToSixteenInlets(string s)
        {
            // Example: "A" encodes to bytes 00 41, giving "0041". Each UTF-16 code unit becomes
            // four hex characters, so the byte count is the string length divided by two.
            return BitConverter.ToString(Encoding.BigEndianUnicode.GetBytes(s)).Replace("-", "");
        }
        /// <summary>
        /// 主机是否已连接（MyNetClient 连接、断开时更新）
        /// </summary>
        public static bool ConnectionStatus;
        /// <summary>
        /// 当前登录的操作员（UserAuthentication 登录成功时设置）
        /// </summary>
        public static UserAuthorityStructureClass CurrentLoginName;
        /// <summary>
        /// 表决分析的表决方式："投票"（三键）或 "2键投票"
        /// </summary>
        public static string CurrentMode = "投票";
        /// <summary>
        /// 当前操作模式："PROJECT"（工程）、"ADMIN"（管理）、"USER"（普通），由登录切换设置
        /// </summary>
        public static string CurrentOperationMode;
        /// <summary>
        /// 从当前会议的数据库删除这些用户（人员信息和照片）
        /// </summary>
        public static Action<List<int>> DeleteUsersDelegateFunc = ids =>
        {
            Sqlite.DigSqlite db = RootNodeSingle.GetInstance().CurMeet.Sqlite;
            foreach (int id in ids)
            {
                // Every id is deleted before insert_db is called once. With an empty list,
                // insert_db is still called.
                db.DeleteOneData(id);
            }
            db.insert_db();
        };
        /// <summary>
        /// 单元 micId 的显示指令（同 UnitManagement“应用到设备”）：LLLL 0600 IIII 头像 国家 姓名 FCFC
        /// </summary>
        public static string GenerateSpecifiedCode(string micId)
        {
            // First throws InvalidOperationException when no unit matches. micId is compared with
            // the decimal text of MicID, so "05" matches no unit.
            TouchScreenManagement unit = TouchScreenManagementData.First(t => t.MicID.ToString() == micId);
            string name = CharacterToSixteenInlets(unit.MicName);
            // The leading four hex digits are 8 plus the name's byte count. Example: name "AB"
            // encodes as "00410042", which is 4 bytes, giving 12, written "000C".
            return (8 + name.Length / 2).ToString("X4") + NetCommunicate.ProtocolAssembly.CmdUnitDisplay + unit.MicID.ToString("X4")
                + unit.MicAvatar.ToString("X2") + unit.MicNation.ToString("X2") + name + "FCFC";
        }
        /// <summary>
        /// 主窗口当前页面的编号，没有页面时为 0
        /// </summary>
        public static int GetCuurrentSecondaryLevelID()
        {
            // A null MainFrm, no active child, or an active child that is not a BDigForm all give
            // 0.
            BDigForm page = RootNodeSingle.GetInstance().MainFrm?.ActiveMdiChild as BDigForm;
            return page == null ? 0 : page.PageId;
        }
        /// <summary>
        /// 单元 i 的姓名，没有该单元时为空
        /// </summary>
        public static string GetUnitName(int i)
        {
            TouchScreenManagement unit = TouchScreenManagementData.FirstOrDefault(t => t.MicID == i);
            return unit == null ? "" : unit.MicName;
        }
        /// <summary>
        /// 发言组；0 组“未分配”始终存在，删除的组的成员回到 0 组
        /// </summary>
        public static List<GroupDataStruct> GroupDataStructList = new List<GroupDataStruct>
        {
            new GroupDataStruct { group_id = 0, group_name = "未分配", group_color = "255,205,92,92", group_memberlist = new List<int>() }
        };
        /// <summary>
        /// 单元状态图标颜色（CustomStatusIcon 设置）
        /// </summary>
        public static List<MicroDefinitionStatus> MicroDefinitionStatusesData = new List<MicroDefinitionStatus>();
        /// <summary>
        /// 表决分析的三项名称（赞成、弃权、反对），空时用默认名称
        /// </summary>
        public static string OneSignIndicates = "";
        public static string TwoSignIndicates = "";
        public static string ThreeSignIndicates = "";
        /// <summary>
        /// 从当前会议的数据库读出单元 micId 的人员信息；没有该人员时为 null
        /// </summary>
        public static Func<int, UserInformationdetails> QueryUserInformationDelegateFunc = micId =>
        {
            Sqlite.DigSqlite db = RootNodeSingle.GetInstance().CurMeet.Sqlite;
            // Each call fetches the whole person table again and scans it row by row for the
            // matching ID.
            DataRow row = db.GetTableTB_PERSON_INFO("").Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToInt32(r["ID"]) == micId);
            if (row == null) return null;
            // A NULL vote_weight becomes 1. Every other column is copied with ToString, so a NULL
            // column gives an empty string.
            return new UserInformationdetails
            {
                mID = micId, mType = row["type"].ToString(), mName = row["name"].ToString(), mSex = row["sex"].ToString(),
                mVote_weight = row["vote_weight"] is DBNull ? 1 : Convert.ToInt32(row["vote_weight"]),
                mLanguage = row["language"].ToString(), mNation = row["nation"].ToString(), mCompany = row["company"].ToString(),
                mDepartment = row["department"].ToString(), mJob = row["job"].ToString(), mParty = row["party"].ToString(),
                mDelegation = row["delegation"].ToString(), mGroup = row["group"].ToString(), mBrithday = row["brithday"].ToString(),
                mEducation = row["education"].ToString(), mUs_graduate = row["us_graduate"].ToString(), mMajor = row["major"].ToString(),
                mRegion = row["region"].ToString(), mReligion = row["religion"].ToString(), mZhenghao = row["zhenghao"].ToString(),
                mZuncheng = row["zuncheng"].ToString(), mIntroduction = row["introduction"].ToString(), mIccardid = row["iccardid"].ToString(),
                mIc_sign_time = row["ic_sign_time"].ToString(), mIc_Sign = row["ic_sign"].ToString()
            };
        };
        /// <summary>
        /// CustomStatusIcon 设置颜色的单元
        /// </summary>
        public static List<int> SelectTheMicrophoneID = new List<int>();
        /// <summary>
        /// 待发给主机的十六进制指令，连接后由 MyNetClient 依次发送
        /// </summary>
        public static List<string> SendDataList = new List<string>();
        /// <summary>
        /// 发言记录（发言组显示按组统计）
        /// </summary>
        public static List<SpeakingIDRecord> SpeakingIDRecordList = new List<SpeakingIDRecord>();
        /// <summary>
        /// 发言列表显示列数（1..10）和显示内容（DisplaySetting 设置）
        /// </summary>
        public static int SpeakingListColumns = 1;
        public static SpeakingListSettingsClass SpeakingListSettingsData = new SpeakingListSettingsClass();
        /// <summary>
        /// 登录后进入管理、普通、工程模式（true 时切换）
        /// </summary>
        public static Action<bool> SwitchManagement = b => SwitchMode(b, "ADMIN", ELoginType.ADMIN_USER_LOGIN);
        /// <summary>
        /// Each switch passes its mode string and login type to SwitchMode. A false argument leaves
        /// the state unchanged.
        /// </summary>
        public static Action<bool> SwitchOrdinary = b => SwitchMode(b, "USER", ELoginType.COMMAND_USER_LOGIN);
        public static Action<bool> SwitchingProject = b => SwitchMode(b, "PROJECT", ELoginType.PROJECT_USER_LOGIN);
        /// <summary>
        /// 登录后告知主窗口当前用户能否使用管理、普通、工程模式；主窗口有各模式的切换项时设置，本版主窗口只有一个登录项，不设置
        /// </summary>
        public static Action<bool> SwitchManagement_status = delegate { };
        /// <summary>
        /// These are no-op delegates, so callers can invoke them without a null check until a
        /// handler is assigned.
        /// </summary>
        public static Action<bool> SwitchOrdinary_status = delegate { };
        public static Action<bool> SwitchingProject_status = delegate { };
        private static void SwitchMode(bool on, string mode, ELoginType loginType)
        {
            if (!on) return;
            // Mode and login type are set before the main form is notified, so
            // OnChageMainUIOfLoginType sees the new values. With no main form the state still
            // changes.
            CurrentOperationMode = mode;
            RootNodeSingle.GetInstance().LoginType = loginType;
            RootNodeSingle.GetInstance().MainFrm?.OnChageMainUIOfLoginType();
        }
        /// <summary>
        /// 单元号 1..208 与单元名（同步已选名字时刷新）
        /// </summary>
        public static List<IDListClass> TouchScreenIDList = new List<IDListClass>();
        /// <summary>
        /// 当前会议的触屏单元（人员）：RootNodeSingle.Reload_TouchScreenManagementData 从会议数据库读入；
        /// 密码、登录与 IC 卡开关、头像、国家只保存在这里
        /// </summary>
        public static List<TouchScreenManagement> TouchScreenManagementData = new List<TouchScreenManagement>();
        /// <summary>
        /// 可登录的操作员：工程的操作员列表（RootNodeSingle.UserList），权限 "1" 为有
        /// </summary>
        public static List<UserAuthorityStructureClass> UserAuthorityStructureData
        {
            get
            {
                // A new list is built on every read, so edits to its items do not reach UserList.
                // NumberID is the user's index in UserList, and each permission is "1" or "0"
                // taken from the user's flags.
                return RootNodeSingle.GetInstance().UserList.Select((u, i) => new UserAuthorityStructureClass
                {
                    NumberID = i, UserName = u.UserName, Password = u.Passwd,
                    CurrentOperation_PROJECT = u.IsProj ? "1" : "0",
                    CurrentOperation_ADMIN = u.IsAdmin ? "1" : "0",
                    CurrentOperation_USER = u.IsCommon ? "1" : "0"
                }).ToList();
            }
        }
        /// <summary>
        /// 为 true 时表决分析只画标题
        /// </summary>
        public static bool isExitedOrNot;
    }
}
