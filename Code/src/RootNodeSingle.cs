/*
 * Holds the single root of the meeting tree together with session-wide state: current meeting,
 * main window, validation result, login type and operators. The static field creates the instance
 * once, and the private constructor blocks any other instance, so every GetInstance call returns
 * the same object. DeletePage needs MainFrm to be set, and Reload_TouchScreenManagementData needs
 * CurMeet to be set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Code.DataInfo;

namespace Code
{
    /// <summary>
    /// 会议树的根节点（全局唯一）：子节点是会议，保存当前会议、主窗口、授权信息、登录类型和操作员列表。
    /// </summary>
    public class RootNodeSingle : BaseNode
    {
        private static readonly RootNodeSingle m_Instance = new RootNodeSingle();

        /// <summary>
        /// 操作员列表
        /// </summary>
        private List<OperUserInfo> m_UserList = new List<OperUserInfo>();

        private RootNodeSingle()
        {
            this.m_NodeType = EnumNoteType.ROOT_TYPE;
            this.TitleName = CommonValue._RootName;
        }

        public static RootNodeSingle GetInstance()
        {
            return m_Instance;
        }

        /// <summary>
        /// 当前会议
        /// </summary>
        public MeetNode CurMeet { get; set; }

        /// <summary>
        /// 主窗口
        /// </summary>
        public BMainFrm MainFrm { get; set; }

        /// <summary>
        /// 授权验证结果
        /// </summary>
        public ValidObj ValidObj { get; set; }

        /// <summary>
        /// 登录类型，未登录时为无效登录
        /// </summary>
        public ELoginType LoginType { get; set; } = ELoginType.INVALID_USER_LOGIN;

        /// <summary>
        /// 工程名字
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// 操作员列表
        /// </summary>
        public List<OperUserInfo> UserList { get { return m_UserList; } }

        /// <summary>
        /// 删除页面：从所属会议中移除，关闭页面，刷新会议列表
        /// </summary>
        public void DeletePage(BDigForm page)
        {
            // The page is detached from its meeting's list before the dock window is closed and
            // the tree is refreshed, so UpdateTreeNode no longer sees it.
            page.NodeParent.ListNodes.Remove(page);
            page.DockHandler.Close();
            MainFrm.SolutionExplorer.UpdateTreeNode();
        }

        /// <summary>
        /// 从当前会议的数据库重新读入触屏单元（人员信息）到 Common.TouchScreenManagementData，按 ID 排序；
        /// 同 ID 的原有记录保留其只在内存里的密码、开关、头像和国家
        /// </summary>
        public void Reload_TouchScreenManagementData()
        {
            List<TouchScreenManagement> units = new List<TouchScreenManagement>();
            // Rows are collected into a new list. Common.TouchScreenManagementData is only
            // searched inside the loop and is cleared after it.
            foreach (DataRow row in CurMeet.Sqlite.GetTableTB_PERSON_INFO("").Rows)
            {
                // A null or non-numeric ID cell makes Convert.ToInt32 throw. In that case the
                // shared list stays untouched, because clearing happens only after the loop.
                int id = Convert.ToInt32(row["ID"]);
                // An existing unit with the same MicID is updated in place, so fields not assigned
                // below keep their values; otherwise a new unit starts with defaults. If two rows
                // share an ID that already exists, both rows hit that one object, which is added
                // twice and holds the later row's values.
                TouchScreenManagement unit = Common.TouchScreenManagementData.Find(t => t.MicID == id) ?? new TouchScreenManagement();
                unit.MicID = id;
                unit.mType = row["type"].ToString();
                unit.MicName = row["name"].ToString();
                unit.Gender = row["sex"].ToString();
                // A NULL vote_weight becomes 1.
                unit.mVote_weight = row["vote_weight"] is DBNull ? 1 : Convert.ToInt32(row["vote_weight"]);
                unit.mLanguage = row["language"].ToString();
                unit.mNation = row["nation"].ToString();
                unit.mUnits = row["company"].ToString();
                unit.mSector = row["department"].ToString();
                unit.mPosition = row["job"].ToString();
                unit.mParty = row["party"].ToString();
                unit.Area = row["region"].ToString();
                unit.mDelegation = row["delegation"].ToString();
                unit.mGroup = row["group"].ToString();
                unit.mBrithday = row["brithday"].ToString();
                unit.mEducation = row["education"].ToString();
                unit.mUs_graduate = row["us_graduate"].ToString();
                unit.mMajor = row["major"].ToString();
                unit.mReligion = row["religion"].ToString();
                unit.mZhenghao = row["zhenghao"].ToString();
                unit.mZuncheng = row["zuncheng"].ToString();
                unit.mIntroduction = row["introduction"].ToString();
                unit.mIccardid = row["iccardid"].ToString();
                unit.mIc_sign_time = row["ic_sign_time"].ToString();
                unit.mIc_Sign = row["ic_sign"].ToString();
                units.Add(unit);
            }
            // Units whose ID no longer appears in the table are dropped here. OrderBy keeps units
            // with equal IDs in row order.
            Common.TouchScreenManagementData.Clear();
            Common.TouchScreenManagementData.AddRange(units.OrderBy(t => t.MicID));
        }

        /// <summary>
        /// 设置操作员列表
        /// </summary>
        public void SetUserlist(List<OperUserInfo> users)
        {
            // The caller's list object itself is stored, so later changes to it show through
            // UserList.
            m_UserList = users;
        }
    }
}
