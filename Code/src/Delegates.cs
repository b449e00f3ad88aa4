using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Code
{
    /// <summary>
    /// 签到用户ID及权重
    /// </summary>
    public class VoteTimeWeightDataClass          //权重实体
    {
        public int number = 0;     //序号
        public int micid = 0;     //投票器ID
        public int pid = 0;       //参数
        public int voteweight = 0;     //权重
    }

    /// <summary>
    /// 会议IDList
    /// </summary>
    public class IDListClass          //会议IDList
    {
        public int mNumber = 0;     //序号
        public int mUnitID = 0;     //单元id
        public string mUnitName = "";    //单元名
    }
    public class UserInformationdetails      //通用用户信息结构体
    {
        public Bitmap mPicture;     //照片
        public int mID = 0;     //编号
        public string mType = "";   //类型
        public string mName = "";   //姓名
        public string mSex = "";    //性别
        /// <summary>
        /// Defaults to a voting weight of 1, so a record with no stored weight still counts once.
        /// </summary>
        public int mVote_weight = 1;    //表决权
        public string mLanguage = "";   //语言
        public string mNation = "";    //国籍
        public string mCompany = "";    //单位
        public string mDepartment = "";    //部门
        public string mJob = "";    //职务
        public string mParty = "";     //党派
        public string mDelegation = "";   //代表团
        public string mGroup = "";    //组
        public string mBrithday = "";     //生日
        public string mEducation = "";     //学历
        public string mUs_graduate = "";     //毕业院校
        public string mMajor = "";    //专业
        public string mRegion = "";     //行政区域
        public string mReligion = "";     //宗教
        public string mZhenghao = "";     //证号
        public string mZuncheng = "";     //尊称
        public string mIntroduction = "";     //简介
        public string mIccardid = "";    //iccard号
        public string mIc_sign_time = "";   //签到时间
        public string mIc_Sign = "";     //签到
        /// <summary>
        /// Every new record starts with this password until it is changed.
        /// </summary>
        public string mPassword = "123456";     //密码
    }

    /// <summary>
    /// 报表详情设置
    /// </summary>
    public class ReportDetailsSettingsClass          //报表详情：设置是否显示
    {
        /// <summary>
        /// Every report column is shown by default: 1 means the column is visible.
        /// </summary>
        public int HaveVoted = 1;     //已投
        public int Unpaid = 1;     //未投
        public int Total = 1;     //总数
        public int TotalColumn = 1;    //统计数
        public int Proportion = 1;    //占比
    }

    /// <summary>
    /// 发言组信息
    /// </summary>
    public class GroupDataStruct     //发言组结构体
    {
        public int group_id;     //组id
        public string group_name;    //组名称
        public int group_mode;     //组模式
        public int group_countdown;     //组倒计时
        public string group_color;    //颜色
        /// <summary>
        /// Not initialized here, so it stays null until the members are assigned.
        /// </summary>
        public List<int> group_memberlist;    //组成员
    }

    /// <summary>
    /// 发言ID列表
    /// </summary>
    public class SpeakingIDRecord          //发言添加结构体
    {
        public int MicID;                  //话筒ID
        public string MicName;             //话筒姓名
        public int MicIDStatus;            //话筒状态
        public int GroupID;                 //组ID
        public int GroupMode;               //组模式
        public int GroupCountdown;          //组倒计时
        public string Group_Color;          //组颜色
        /// <summary>
        /// 0 means timing has stopped, and any value above 0 means speaking is in progress.
        /// </summary>
        public int SpeakingTime;            //发言计时 为0表示停止,大于0表示进行中
    }

    /// <summary>
    /// 发言列表设置结构体
    /// </summary>
    public class SpeakingListSettingsClass        //发言列表设置结构体
    {
        public bool IsShowID = true;            //是否显示ID
        public bool IsShowName = true;           //是否显示姓名
    }
}
