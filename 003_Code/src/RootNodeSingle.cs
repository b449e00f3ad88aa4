using System;
using System.Collections.Generic;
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
            page.NodeParent.ListNodes.Remove(page);
            page.DockHandler.Close();
            MainFrm.SolutionExplorer.UpdateTreeNode();
        }

        public void Reload_TouchScreenManagementData() { throw new NotImplementedException(); }

        /// <summary>
        /// 设置操作员列表
        /// </summary>
        public void SetUserlist(List<OperUserInfo> users)
        {
            m_UserList = users;
        }
    }
}
