/*
 * Holds the plain data records passed around for microphone units, votes, personnel, touch-screen
 * units, image resources and agenda topics, plus one static lookup that turns fixed Chinese
 * interface strings into localized text. The record classes are public fields with defaults and no
 * behaviour. The only objects created at construction are ApieceOfData's VotingDataStructure, that
 * structure's empty UserInfo list, and ThisVotingInformation's empty CurrentVotingDetails list.
 * ObtainTranslation keeps no state: each call matches its argument against fixed literal strings,
 * passes the matching resource key to LanguageHelper.get, and returns anything unmatched exactly
 * as given.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Code
{
    /// <summary>
    /// 投票设备状态值
    /// </summary>
    public class MicrophoneOperationStatus          //话筒状态：是否可以发言，发言状态，是否需要验证
    {
        /// <summary>
        /// A new instance carries -1 here until a caller assigns a real ID, which differs from the
        /// 0 default that every other MicID field in this file uses; code copying between these
        /// classes should not treat the two defaults as the same value.
        /// </summary>
        public int MicID = -1;     //话筒id
        /// <summary>
        /// Taken together, the three flag defaults mean a freshly created status allows speaking,
        /// is not speaking, and asks for no card check, so a caller only has to change the flags
        /// that differ.
        /// </summary>
        public bool SpeakAuthority = true;  //是否可以发言
        public bool SpeakState = false;     //是否发言
        public bool NeedTeVerif = false;    //是否需要IC卡验证
    }

    /// <summary>
    /// 话筒灵敏度值
    /// </summary>
    public class MicrophoneSensitivityClass         //麦克风敏感度状态该敏感度
    {
        /// <summary>
        /// All four values start at 0, and the two switch-like members are ints rather than bools,
        /// so callers compare them against numbers instead of true and false.
        /// </summary>
        public int MicID = 0;
        public int Sensitivity = 0;             //敏感度
        public int WhetherToEnableAdjustment = 0;      //是否启动调整
        public int Available = 0;                  //是否可用
    }

    /// <summary>
    /// 话筒单元参数设置
    /// </summary>
    public class MicroDefinitionStatus          //话筒设置所有的话筒状态
    {
        /// <summary>
        /// None of the three fields has an initializer, so a new instance holds 0 in both ints and
        /// null in MicStatusSetting until they are assigned.
        /// </summary>
        public int MicID;      //话筒ID
        public int MicStatus; //话筒状态，逐位取值逐位开启
        /// <summary>
        /// Because this string defaults to null rather than empty, code that reads or concatenates
        /// it before it is set must check for null first.
        /// </summary>
        public string MicStatusSetting;//话筒状态设置0x1100000：功能锁
    }


    /// <summary>
    /// 单条表决数据
    /// </summary>
    public class ApieceOfData           //每条表决的数据
    {
        /// <summary>
        /// MeetingName, TopicName and NumberPWSA have no initializer and start as null, unlike
        /// ActualNumber and PassStatus below, which start as "0" and an empty string.
        /// </summary>
        public string MeetingName;                    //会议名称
        public string TopicName;                      //话题名称
        /// <summary>
        /// The five counts share a single string and this class does no parsing, so their layout is
        /// whatever the code writing and reading this field agrees on.
        /// </summary>
        public string NumberPWSA;                 //注册数、签到数、标记数、发言数、应表决数
        /// <summary>
        /// The actual count is kept as text with a default of "0", not as an int, so arithmetic on
        /// it needs a parse first.
        /// </summary>
        public string ActualNumber = "0";
        /// <summary>
        /// AbstainStatus, VotingState and ProhibitVotingStatus all default to 1 here, while
        /// ThisVotingInformation defaults its ProhibitVotingStatus to 0, so copying fresh instances
        /// between the two classes does not yield matching values.
        /// </summary>
        public int AbstainStatus = 1;                 //弃权状态
        public int VotingState = 1;               //表决方式对应的状态：连续、封顶
        /// <summary>
        /// Voted and NotVoted have no initializer and therefore start at 0.
        /// </summary>
        public int Voted;                      //已表决数、已投
        public int NotVoted;                   //未表决数、未投
        public int ProhibitVotingStatus = 1;      //禁止表决状态
        public string PassStatus = "";              //通过状态
        /// <summary>
        /// The default is the literal pattern text, not a timestamp, so until a caller assigns a
        /// real time string this text is what readers get, and parsing it as a DateTime would fail.
        /// </summary>
        public string VotingTime = "yyyy-mm-dd hh:mm:ss";       //本次表决开始计时时间
        /// <summary>
        /// The ten numbered name fields are separate members rather than an array, so code handling
        /// the Nth entry must name that field explicitly; all ten start as null.
        /// </summary>
        public string DenotesTheName_1;
        public string DenotesTheName_2;
        public string DenotesTheName_3;
        public string DenotesTheName_4;
        public string DenotesTheName_5;
        public string DenotesTheName_6;
        public string DenotesTheName_7;
        public string DenotesTheName_8;
        public string DenotesTheName_9;
        public string DenotesTheName_10;
        /// <summary>
        /// VotingDetails is created together with each ApieceOfData, so it is non-null on a new
        /// instance and its UserInfo list can be added to straight away.
        /// </summary>
        public VotingDataStructure VotingDetails = new VotingDataStructure();          //表决详细数据
    }

    /// <summary>
    /// 表决详细数据
    /// </summary>
    public class VotingDataStructure        //表决详细数据结构体
    {
        /// <summary>
        /// The list is created empty rather than left null, so callers can Add or iterate without a
        /// null check; an empty list means no personnel entries yet.
        /// </summary>
        public List<UserInfoStructure> UserInfo = new List<UserInfoStructure>();             //每个人员的信息
        /// <summary>
        /// VotingMode starts as an empty string rather than null.
        /// </summary>
        public string VotingMode = "";              //表决模式
        /// <summary>
        /// Votes_1 to Votes_10 are ten separate counters that all start at 0; like the name fields
        /// in ApieceOfData, the Nth counter must be addressed by its own field name.
        /// </summary>
        public int Votes_1 = 0;
        public int Votes_2 = 0;
        public int Votes_3 = 0;
        public int Votes_4 = 0;
        public int Votes_5 = 0;
        public int Votes_6 = 0;
        public int Votes_7 = 0;
        public int Votes_8 = 0;
        public int Votes_9 = 0;
        public int Votes_10 = 0;
    }

    /// <summary>
    /// 人员信息
    /// </summary>
    public class UserInfoStructure          //人员信息结构体
    {
        /// <summary>
        /// UserFlag starts as false on every new entry.
        /// </summary>
        public bool UserFlag = false;               //全部删除
        /// <summary>
        /// UserID defaults to -1 while every string member below defaults to an empty string, so a
        /// new entry can be compared or concatenated without null checks.
        /// </summary>
        public int UserID = -1;                    //人员ID
        public string User_Name = "";                //人员姓名
        public string User_Gender = "";             //性别
        public string User_Type = "";                //人员类型
        public string User_Delegation = "";          //代表团
        public string User_UnitNumber = "";         //单位编号
        public string User_CardNumber = "";         //IC卡号
        public string User_SeatNumber = "";          //座位号
        public string User_Clan = "";                //民族
        public string User_Language = "";           //语言
        /// <summary>
        /// The weight starts at 1 rather than 0, so an entry whose weight is never set still
        /// carries a non-zero value into anything that multiplies or sums weights.
        /// </summary>
        public int User_Weights = 1;              //权重
        /// <summary>
        /// The person's vote is stored as a string here, whereas CurrentVotingDetails keeps its
        /// vote as an int.
        /// </summary>
        public string UserVoting = "";              //人员表决
    }

    /// <summary>
    /// 表决所有信息
    /// </summary>
    public class ThisVotingInformation      //本次表决所有信息
    {
        /// <summary>
        /// The defaults are 1 for abstain and voting mode and 0 for the prohibit flag, which is the
        /// opposite of ApieceOfData's prohibit default of 1.
        /// </summary>
        public int AbstainStatus = 1;          //弃权状态
        public int VotingState = 1;          //表决方式
        public int ProhibitVotingStatus = 0; //禁止表决状态
        /// <summary>
        /// The per-device list starts empty and non-null, so callers can Add entries without
        /// creating it first.
        /// </summary>
        public List<CurrentVotingDetails> CurrentVotingDetailsData = new List<CurrentVotingDetails>(); //设备的表决状态详情
    }

    /// <summary>
    /// 表决信息详情
    /// </summary>
    public class CurrentVotingDetails       //设备表决的状态详情
    {
        /// <summary>
        /// Both values start at 0, the same default MicID that most classes in this file use.
        /// </summary>
        public int MicID = 0;          //话筒id
        public int VoteData = 0;          //表决数据
    }

    /// <summary>
    /// 人员权限信息
    /// </summary>
    public class PersonnelPermissionInformation     //人员权限详情
    {
        /// <summary>
        /// Only Unit_ID is numeric; the six disable switches are strings defaulting to "0", so
        /// checks against them must compare text such as "0" rather than integers.
        /// </summary>
        public int Unit_ID = 0;
        public string Unit_DisableID = "0";
        public string Unit_DisableSpeak = "0";
        public string Unit_DisableVote = "0";
        public string Unit_DisableSignIn = "0";
        public string Unit_DisableInitiateSign = "0";
        public string Unit_DisableInitiateVoting = "0";
    }

    /// <summary>
    /// 用户权限结构体
    /// </summary>
    public class UserAuthorityStructureClass        //用户权限详情
    {
        /// <summary>
        /// NumberID is an int, while Maximum and the three CurrentOperation members are strings
        /// defaulting to "0", and the name and password strings start empty.
        /// </summary>
        public int NumberID = 0;
        public string Maximum = "0";
        public string UserName = "";
        public string Password = "";
        public string CurrentOperation_PROJECT = "0";
        public string CurrentOperation_ADMIN = "0";
        public string CurrentOperation_USER = "0";
    }

    /// <summary>
    /// 触屏单元使能
    /// </summary>
    public class MicrophoneUnitStatus       //单元的使能信息
    {
        /// <summary>
        /// A new entry starts with MicEnabled set to false, so a unit is off until a caller sets it
        /// to true.
        /// </summary>
        public int MicID = 0;
        public bool MicEnabled = false;
    }

    /// <summary>
    /// 触屏单元表
    /// </summary>
    public class TouchScreenManagement      //触屏单元表
    {
        /// <summary>
        /// Every descriptive string below defaults to an empty string and the vote weight to 1, so
        /// a new record has no nulls among these members.
        /// </summary>
        public int MicID = 0;
        public string mType = "";   //类型
        public string MicName = "";   //姓名
        public string Gender = "";    //性别
        public int mVote_weight = 1;    //表决权
        public string mLanguage = "";   //语言
        public string mNation = "";    //国籍
        public string mUnits = "";    //单位
        public string mSector = "";    //部门
        public string mPosition = "";    //职务
        public string mParty = "";     //党派
        public string Area = "";    //区域
        public string mDelegation = "";   //代表团
        public string mGroup = "";    //组
        public string mBrithday = "";     //生日
        public string mEducation = "";     //学历
        public string mUs_graduate = "";     //毕业院校
        public string mMajor = "";    //专业
        public string mReligion = "";     //宗教
        public string mZhenghao = "";     //证号
        public string mZuncheng = "";     //尊称
        public string mIntroduction = "";     //简介
        public string mIccardid = "";    //iccard号
        public string mIc_sign_time = "";   //签到时间
        public string mIc_Sign = "";     //签到

        /// <summary>
        /// Among the int switches, ICSwitch starts at 1 while LoginSwitch starts at 0; UserVoteData
        /// starts at 0, and mPassword starts with a non-empty literal rather than being blank.
        /// </summary>
        public int UserVoteData = 0;      //表决数据
        public string mPassword = "123456";     //密码
        public int LoginSwitch = 0;      //登录开关
        public int ICSwitch = 1;      //IC卡开关
        /// <summary>
        /// MicAvatar, MicNation and MicBackground default to 0, which is also the default of
        /// AvatarImageID, NationImageID and BackgroundImageID in the image classes.
        /// </summary>
        public int MicAvatar = 0;    //头像
        public int MicNation = 0;     //国家
        public int MicBackground = 0;     //背景
    }

    /// <summary>
    /// 头像资源表
    /// </summary>
    public class AvatarImageClass       //头像资源表
    {
        /// <summary>
        /// The Image starts as null. The class only holds the reference and does not implement
        /// IDisposable, so whichever code loads or replaces the image decides when to dispose it.
        /// </summary>
        public Image AvatarImageData;
        public int AvatarImageID = 0;
        public string ImageName = "";
        public int AvatarDefault = 0;      //0-不提供默认头像，1- 默认配置
    }

    /// <summary>
    /// 国家图片资源表
    /// </summary>
    public class NationImageClass       //国家图片资源表
    {
        /// <summary>
        /// As with the avatar class, the Image starts as null and is never disposed by this class;
        /// NationDefault starts at 0, and no other values are defined here.
        /// </summary>
        public Image NationImage;
        public int NationImageID = 0;
        public string ImageName = "";
        public int NationDefault = 0;
    }

    /// <summary>
    /// 背景图片资源表
    /// </summary>
    public class BackgroundImageClass       //背景图片资源表
    {
        /// <summary>
        /// BackgroundImageData also starts as null, and it is kept alongside an ID and a name, the
        /// same pattern used by the avatar and nation image classes.
        /// </summary>
        public Image BackgroundImageData;    //背景图片
        public int BackgroundImageID = 0;
        public string ImageName = "";
        /// <summary>
        /// Also chooses between a default background colour (1R) and a default image (1G).
        /// </summary>
        public int BackgroundDefault = 0;      //1R设置为默认背景颜色,1G设置为默认背景图片
    }

    /// <summary>
    /// 二级议案对象
    /// </summary>
    public class SecondLevelTopicInformation    //二级议案对象
    {
        /// <summary>
        /// Both IDs start at 0, so a new sub-topic has no parent link until FatherTopicID is
        /// assigned.
        /// </summary>
        public int SubTopicID = 0;              //子议案ID
        public string SubTopicName = "";            //子议案名称
        public int FatherTopicID = 0;           //所属父议案
        /// <summary>
        /// The node starts as null. The class holds only a reference to a WinForms TreeNode, so the
        /// entry and its node in the tree are kept in step by whatever code assigns them.
        /// </summary>
        public TreeNode NodeIssues = null;          //节点
    }

    /// <summary>
    /// 简码改变语言
    /// </summary>
    public class LanguageSwitching          //简码改变语言
    {
        /// <summary>
        /// The string switch compares the whole argument with each literal, ordinally and
        /// case-sensitively, so spaces and full-width colons must match exactly. A null argument
        /// matches no case and falls through to the default, which returns null.
        /// </summary>
        public static string ObtainTranslation(string Data)
        {
            // The same text with and without a suffix takes separate cases. For example, "默认"
            // returns the Global_default text, and "默认 " returns that text with a space appended,
            // so the padding the caller passed is kept.
            switch (Data)
            {
                case "当前网络处于断开，请连接网络再操作！":
                    // The first three cases are status and warning messages. Each maps to a single
                    // resource key and returns LanguageHelper.get's result unchanged.
                    return LanguageHelper.get("Global_Please_connect_to_the_network");//"当前网络处于断开，请连接网络再操作！"
                case "用户名称过长，应用设置失败!":
                    return LanguageHelper.get("Global_Application_settings_failed");//"用户名称过长，应用设置失败!"
                case "数据仍在处理中,请勿频繁操作!":
                    return LanguageHelper.get("Global_Do_not_operate_frequently");//"数据仍在处理中,请勿频繁操作!"

                // The cases from here map touch-screen unit management labels, such as name,
                // avatar, nation, background and apply, to their Global_ resource keys.
                case "触屏单元管理":
                    return LanguageHelper.get("Global_Touch_screen_unit_management");//"触屏单元管理"
                case "姓名":
                    return LanguageHelper.get("Global_Name_Lanague");//"姓名"
                case "人员信息":
                    return LanguageHelper.get("Global_Personnel_information");//"人员信息"
                case "头像":
                    return LanguageHelper.get("Global_avatar");//"头像"
                case "国家":
                    return LanguageHelper.get("Global_nation");//"国家"
                case "性别":
                    return LanguageHelper.get("Global_gender");//"性别"
                case "性别：":
                    // For this colon-suffixed label, the full-width colon is appended after the
                    // lookup, so the resource only needs the bare word. For example, "性别：" returns
                    // get("Global_gender") followed by "：".
                    return LanguageHelper.get("Global_gender") + "：";//"性别：
                case "背景":
                    return LanguageHelper.get("Global_background");//"背景"
                case "区域":
                    return LanguageHelper.get("Global_area");//"区域"
                case "区域：":
                    // The same pattern is used here: the area label's colon is added in code,
                    // while the other area case returns the bare translation.
                    return LanguageHelper.get("Global_area") + "：";//"区域：
                case "高级设置":
                    return LanguageHelper.get("Global_advanced_settings");//"高级设置"
                case "清除姓名":
                    return LanguageHelper.get("Global_Clear_the_name");//"清除姓名"
                case "重置":
                    return LanguageHelper.get("Global_Repossess");//"重置"
                case "应用":
                    return LanguageHelper.get("Global_application");//"应用"
                case "全局设置":
                    return LanguageHelper.get("Global_Global_Settings");//"全局设置"
                case "全选":
                    return LanguageHelper.get("Global_select_all"); //"全选"
                case "重置已选":
                    return LanguageHelper.get("Global_Init_Selected");//"重置已选"
                case "确定":
                    return LanguageHelper.get("Global_Ok");//"确定"
                case "显示名字":
                    return LanguageHelper.get("Global_Display_name");//"显示名字"
                case "不显示名字":
                    return LanguageHelper.get("Global_Hidden_name");//"不显示名字"
                case "同步已选名字":
                    return LanguageHelper.get("Global_Synchronous_name");//"同步已选名字"
                case "显示设置":
                    return LanguageHelper.get("Global_ShowSetting");//显示设置
                case "显示ID":
                    return LanguageHelper.get("Global_ShowID"); //显示ID
                case "默认 ":
                    return LanguageHelper.get("Global_default") + " "; //"默认 "
                case "默认":
                    return LanguageHelper.get("Global_default"); //"默认"
                case "显示列数":
                    return LanguageHelper.get("Global_ShowColumns"); //"显示列数"
                case "自定义头像":
                    return LanguageHelper.get("Global_CustomAvatar"); //"自定义头像"
                case "自定义背景":
                    return LanguageHelper.get("Global_CustomBackground"); //"自定义背景"
                // Unlike the gender and area cases, this key includes the colon, but the result is
                // just the Global_Tips text, so any colon must come from the resource itself.
                case "Tips：":
                    return LanguageHelper.get("Global_Tips"); //"Tips："
                case "照片编辑区：":
                    return LanguageHelper.get("Global_PhotoEditorArea"); //"照片编辑区："
                case "单击右键进行照片管理":
                    return LanguageHelper.get("Global_ImageManagement"); //"单击右键进行照片管理"
                case "恢复出厂":
                    return LanguageHelper.get("Global_RestoreFactory"); //"恢复出厂"
                case "同步所有头像":
                    return LanguageHelper.get("Global_SynchronousAvatar"); //"同步所有头像"
                case "操作已完成！":
                    return LanguageHelper.get("Global_Complete"); //"操作已完成！"
                case "更换背景":
                    return LanguageHelper.get("Global_ChangeTheBackground"); //"更换背景"
                case "上传背景":
                    return LanguageHelper.get("Global_UploadBackground"); //"上传背景"
                case "未选中要设置的内容":
                    return LanguageHelper.get("Global_ReplaceThePicture"); //"未选中要设置的内容"
                case "更换图片":
                    return LanguageHelper.get("Global_NoChoiceToChange"); //"更换图片"

                //会议议程界面
                case "新建议程":
                    // The agenda labels for new, open, rename and delete each map to a single key,
                    // with no suffix added in code.
                    return LanguageHelper.get("Global_RightClickNewVoting"); //"新建议程"
                case "打开":
                    return LanguageHelper.get("Global_OpenTheSecondLevelIssue"); //"打开"
                case "重命名":
                    return LanguageHelper.get("Global_RepeatedAndTopicIssues"); //"重命名"
                case "删除":
                    return LanguageHelper.get("Global_DeleteTheSecondLevelIssue"); //"删除"
                case "格式错误，请检查后重试!":
                    return LanguageHelper.get("Global_FormatErrorsPleaseReviewAfterChecking"); //"格式错误，请检查后重试!"


                //发言组管理界面
                case "分配组成员":
                    // The speaking-group management labels follow, covering group names, modes,
                    // countdowns, colours, timing display and font sizes.
                    return LanguageHelper.get("Global_MemberOfAllocationGroup"); //"分配组成员"
                case "取消":
                    return LanguageHelper.get("Global_Cancel");//"取消"
                case "添加组":
                    return LanguageHelper.get("Global_AdditionalGroup");   //"添加组"
                case "组名称":
                    return LanguageHelper.get("Global_GroupName");  //"组名称"
                case "组模式":
                    return LanguageHelper.get("Global_GroupMode");  //"组模式"
                case "组倒计时":
                    return LanguageHelper.get("Global_ComputingTime");    //"组倒计时"
                case "组颜色":
                    return LanguageHelper.get("Global_GroupColor");     //"组颜色"
                case "序号":
                    return LanguageHelper.get("Global_SerialNumber");  //"序号"
                case "组成员":
                    return LanguageHelper.get("Global_Member");  //"组成员"
                case "选择发言组":
                    return LanguageHelper.get("Global_ChooseASpeechGroup");       //"选择发言组"
                case "显示组计时":
                    return LanguageHelper.get("Global_DisplayGroupTiming");   //"显示组计时"
                case "标题字体大小":
                    return LanguageHelper.get("Global_TitleFontSize");       //"标题字体大小"
                case "内容字体大小":
                    return LanguageHelper.get("Global_ContentFontSize");       //"内容字体大小"
                case "发言组列表":
                    return LanguageHelper.get("Global_ListOfSpeakingGroup");    //"发言组列表"
                case "不记录发言计时":
                    return LanguageHelper.get("Global_DontRecordTheSpeakerTime");       //"不记录发言计时"
                case "记录发言计时":
                    return LanguageHelper.get("Global_RecordSpeaker");       //"记录发言计时"
                case "发言倒计时":
                    return LanguageHelper.get("Global_Countdown");       //"发言倒计时"
                case "新建发言组":
                    return LanguageHelper.get("Global_NewSpeakingGroup");       //"新建发言组"
                case "不显示":
                    return LanguageHelper.get("Global_DoNotDisplayMultiLanguage");       //"不显示"
                case "显示":
                    return LanguageHelper.get("Global_DisplayingMultiLanguage");       //"显示"
                case "发言组管理":
                    return LanguageHelper.get("Global_SpeakingGroupManagement");    //"发言组管理"
                case "删除组":
                    return LanguageHelper.get("Global_DeleteGroup");     //"删除组"
                case "编辑组":
                    return LanguageHelper.get("Global_EditorialGroup");       //"编辑组"
                case "编辑组成员":
                    return LanguageHelper.get("Global_EditorialGroupMember");       //"编辑组成员"
                case "未分配":
                    return LanguageHelper.get("Global_Unpreated");  //"未分配"
                case "请选择一项后在编辑":
                    return LanguageHelper.get("Global_PleaseSelectOneAfterOneItem"); //"请选择一项后在编辑"
                case "禁止删除该发言组!":
                    return LanguageHelper.get("Global_ProhibitDelete"); //"禁止删除该发言组!"

                //画柱形图
                case "赞成":
                    // The chart labels use keys with a draw_histogram_ prefix rather than Global_,
                    // apart from the one below, which uses its own key.
                    return LanguageHelper.get("draw_histogram_agree");
                case "反对":
                    return LanguageHelper.get("draw_histogram_disagree");
                case "弃权":
                    return LanguageHelper.get("draw_histogram_giveup");
                case "已签到":
                    return LanguageHelper.get("draw_histogram_already_sign");
                case "应签到":
                    // The required sign-in label uses the key Should_sign_in_new, while the other
                    // sign-in labels in this group use draw_histogram_ keys.
                    return LanguageHelper.get("Should_sign_in_new");
                case "未签到":
                    return LanguageHelper.get("draw_histogram_never_sign");
                case "第一候选人":
                    return LanguageHelper.get("draw_histogram_one_man");
                case "第二候选人":
                    return LanguageHelper.get("draw_histogram_two_man");
                case "第三候选人":
                    return LanguageHelper.get("draw_histogram_three_man");
                case "第四候选人":
                    return LanguageHelper.get("draw_histogram_four_man");
                case "第五候选人":
                    return LanguageHelper.get("draw_histogram_five_man");
                case "第一级":
                    return LanguageHelper.get("draw_histogram_one_level");
                case "第二级":
                    return LanguageHelper.get("draw_histogram_two_level");
                case "第三级":
                    return LanguageHelper.get("draw_histogram_three_level");
                case "第四级":
                    return LanguageHelper.get("draw_histogram_four_level");
                case "第五级":
                    return LanguageHelper.get("draw_histogram_five_level");
                case "通过！":
                    return LanguageHelper.get("draw_histogram_pass");

                //签到详情
                case "已表决":
                    // The sign-in detail labels mix keys with a sign_detail_frm_ prefix and keys
                    // with a Global_sign_ prefix.
                    return LanguageHelper.get("sign_detail_frm_already_vote");
                case "未表决":
                    return LanguageHelper.get("sign_detail_frm_no_vote");
                case "已投":
                    return LanguageHelper.get("Global_sign_have_voted");
                case "未投":
                    return LanguageHelper.get("Global_sign_unpaid");
                case "不计入结果":
                    return LanguageHelper.get("Global_sign_unconsciously");
                case "计入结果":
                    return LanguageHelper.get("Global_sign_calculate_the_result");
                case "总数":
                    return LanguageHelper.get("sign_detail_frm_total");
                case "禁止签到":
                    return LanguageHelper.get("Sign_in_Enable_false");
                case "禁止投票":
                    return LanguageHelper.get("Vote_in_Enable_false");

                //人员用户界面
                case "密码":
                    // The personnel and user screen labels start here and run through the
                    // registration labels below.
                    return LanguageHelper.get("Global_Password");
                case "职务":
                    return LanguageHelper.get("Global_Position");
                case "单位":
                    return LanguageHelper.get("Global_Units");
                case "部门":
                    return LanguageHelper.get("Global_Department");
                case "开启登陆验证":
                    return LanguageHelper.get("Global_OpenLoginVerification");
                case "关闭登陆验证":
                    return LanguageHelper.get("Global_CloseLoginVerification");
                case "恢复IC卡":
                    return LanguageHelper.get("Global_RestoreICcard");
                case "禁用IC卡":
                    return LanguageHelper.get("Global_DisableICcard");
                case "预设登陆名称":
                    return LanguageHelper.get("Global_PresetLoginName");
                case "编辑信息":
                    return LanguageHelper.get("Global_EditingInformation");
                case "单元控制":
                    return LanguageHelper.get("Global_UnitControl");
                case "批量控制":
                    return LanguageHelper.get("Global_BatchControl");
                case "同步已选预设名称":
                    return LanguageHelper.get("Global_SynchronousSelectedPresetName");
                case "开启已选登陆验证":
                    return LanguageHelper.get("Global_OpenTheSelectedLoginVerification");
                case "关闭已选登陆验证":
                    return LanguageHelper.get("Global_CloseTheSelectedLoginVerification");
                case "恢复已选IC卡":
                    return LanguageHelper.get("Global_RestoreTheSelectedICcard");
                case "禁用已选IC卡":
                    return LanguageHelper.get("Global_DisableICcard");
                case "添加用户":
                    return LanguageHelper.get("Global_AddUser");
                case "删除已选用户":
                    return LanguageHelper.get("Global_DeleteSelectedUser");
                case "编辑用户":
                    return LanguageHelper.get("Global_EditUser");
                case "编号：":
                    // From here, the colon-suffixed field labels map straight to their keys
                    // without appending "：" in code, unlike the gender and area cases above.
                    return LanguageHelper.get("Global_SerialNumber");
                case "类型：":
                    return LanguageHelper.get("Global_Type");
                case "单位：":
                    return LanguageHelper.get("Global_Unit");
                case "党派：":
                    return LanguageHelper.get("Global_Partisan");
                case "组别：":
                    return LanguageHelper.get("Global_Group");
                case "学历：":
                    return LanguageHelper.get("Global_AcademicDegree");
                case "毕业院校：":
                    return LanguageHelper.get("Global_GraduatedSchool");
                case "触屏密码：":
                    return LanguageHelper.get("Global_TouchScreenPassword");
                case "简介：":
                    return LanguageHelper.get("Global_BriefIntroduction");
                case "姓名：":
                    return LanguageHelper.get("Global_Name");
                case "语言：":
                    return LanguageHelper.get("Global_Language");
                case "部门：":
                    return LanguageHelper.get("Global_Department");
                case "证号：":
                    return LanguageHelper.get("Global_CertificateNumber");
                case "专业：":
                    return LanguageHelper.get("Global_Major");
                case "出生日期：":
                    return LanguageHelper.get("Global_DateBirth");
                case "民族：":
                    return LanguageHelper.get("Global_Nationality");
                case "职务：":
                    return LanguageHelper.get("Global_Position");
                case "宗教：":
                    return LanguageHelper.get("Global_Religion");
                case "尊称：":
                    return LanguageHelper.get("Global_Honor");
                case "代表团：":
                    return LanguageHelper.get("Global_Delegation");
                case "表决权重：":
                    return LanguageHelper.get("Global_VotingWeight");
                case "存在{0}个操作异常":
                    // The match is made against the unformatted template, including its {0}
                    // placeholder. A caller must pass this exact text before calling
                    // string.Format; an already-formatted message, such as one with 3 in place of
                    // {0}, matches nothing and comes back unchanged.
                    return LanguageHelper.get("Global_ExistenceAnOperationAbnormal");
                case "操作执行完成!":
                    return LanguageHelper.get("Global_TheOperationComplete");
                case "ID已存在!":
                    return LanguageHelper.get("Global_IDAlreadyExists");
                case "用户名称已存在!":
                    return LanguageHelper.get("Global_TheUserNameAlreadyExists");
                case "不支持该类型文件！":
                    return LanguageHelper.get("Global_ThisTypeOfFileNotSupported");
                case "请选择文件":
                    return LanguageHelper.get("Global_PleaseSelectTheFile");
                case "信息格式错误，请检查格式后重试！":
                    return LanguageHelper.get("Global_ForInformationFormatErrorsCheckTheFormatAndTryItOut");
                case "用户名不能为空!":
                    return LanguageHelper.get("Global_UsernameCanNotBeEmpty");

                case "MAW类型(800*424)":
                    // The screen-type labels carry their pixel sizes in both the Chinese text and
                    // the resource key, so a label with a different size would not match.
                    return LanguageHelper.get("Global_MAWTYPE(800*424)");
                case "DMD类型(480*647)":
                    return LanguageHelper.get("Global_DMDTYPE(480*647)");
                case "操作失败，请重新操作！":
                    return LanguageHelper.get("Global_TheOperationFailsPleaseReOperate");
                // The unit registration labels cover the serial number, registration code, export
                // and import actions, and starting registration.
                case "单元功能注册":
                    return LanguageHelper.get("Global_UnitFunctionalRegistration");
                case "序列号":
                    return LanguageHelper.get("Global_SerialNumber");
                case "注册码":
                    return LanguageHelper.get("Global_RegistrationCode");
                case "获取序列号":
                    return LanguageHelper.get("Global_GetTheSerialNumber");
                case "导出序列号":
                    return LanguageHelper.get("Global_ExportSerialNumber");
                case "导入注册码":
                    return LanguageHelper.get("Global_ImportRegistrationCode");
                case "开始注册":
                    return LanguageHelper.get("Global_StartRegister");

                //报表设置
                case "报表信息设置":
                    // The report settings labels map the show-voted, show-unvoted, total, count
                    // and proportion options to Global_SignListFrmSetting keys.
                    return LanguageHelper.get("Global_SignListFrmSetting");
                case "显示已投":
                    return LanguageHelper.get("Global_SignListFrmSettingHaveVoted");
                case "显示未投":
                    return LanguageHelper.get("Global_SignListFrmSettingUnpaid");
                case "显示总数":
                    return LanguageHelper.get("Global_SignListFrmSettingTotal");
                case "显示统计数":
                    return LanguageHelper.get("Global_SignListFrmSettingTotalColumn");
                case "显示占比":
                    return LanguageHelper.get("Global_SignListFrmSettingProportion");

                case "开始表决(10)":
                    // Start, end and withdraw voting labels exist only for the 6 to 10 counts. For
                    // example, "开始表决(5)" matches no case and is returned untranslated through the
                    // default branch.
                    return LanguageHelper.get("Global_Start_Voting(10)");
                case "开始表决(9)":
                    return LanguageHelper.get("Global_Start_Voting(9)");
                case "开始表决(8)":
                    return LanguageHelper.get("Global_Start_Voting(8)");
                case "开始表决(7)":
                    return LanguageHelper.get("Global_Start_Voting(7)");
                case "开始表决(6)":
                    return LanguageHelper.get("Global_Start_Voting(6)");
                case "结束表决(10)":
                    return LanguageHelper.get("Global_End_Vote(10)");
                case "结束表决(9)":
                    return LanguageHelper.get("Global_End_Vote(9)");
                case "结束表决(8)":
                    return LanguageHelper.get("Global_End_Vote(8)");
                case "结束表决(7)":
                    return LanguageHelper.get("Global_End_Vote(7)");
                case "结束表决(6)":
                    return LanguageHelper.get("Global_End_Vote(6)");
                case "退出表决(10)":
                    return LanguageHelper.get("Global_Withdraw_From_Voting(10)");
                case "退出表决(9)":
                    return LanguageHelper.get("Global_Withdraw_From_Voting(9)");
                case "退出表决(8)":
                    return LanguageHelper.get("Global_Withdraw_From_Voting(8)");
                case "退出表决(7)":
                    return LanguageHelper.get("Global_Withdraw_From_Voting(7)");
                case "退出表决(6)":
                    return LanguageHelper.get("Global_Withdraw_From_Voting(6)");
                case "10键表决":
                    // The key-count voting labels likewise cover only 10 down to 6 keys; the
                    // two-key label is handled separately further down.
                    return LanguageHelper.get("Global_10_Key_Voting");
                case "9键表决":
                    return LanguageHelper.get("Global_9_Key_Voting");
                case "8键表决":
                    return LanguageHelper.get("Global_8_Key_Voting");
                case "7键表决":
                    return LanguageHelper.get("Global_7_Key_Voting");
                case "6键表决":
                    return LanguageHelper.get("Global_6_Key_Voting");
                case "背景色":
                    return LanguageHelper.get("Global_Background_Color");
                case "表决1票数":
                    // The vote-count labels 1 to 10 each have their own case, and the whole-string
                    // match keeps "表决10票数" apart from "表决1票数".
                    return LanguageHelper.get("Global_Number_of_votes_1");
                case "表决2票数":
                    return LanguageHelper.get("Global_Number_of_votes_2");
                case "表决3票数":
                    return LanguageHelper.get("Global_Number_of_votes_3");
                case "表决4票数":
                    return LanguageHelper.get("Global_Number_of_votes_4");
                case "表决5票数":
                    return LanguageHelper.get("Global_Number_of_votes_5");
                case "表决6票数":
                    return LanguageHelper.get("Global_Number_of_votes_6");
                case "表决7票数":
                    return LanguageHelper.get("Global_Number_of_votes_7");
                case "表决8票数":
                    return LanguageHelper.get("Global_Number_of_votes_8");
                case "表决9票数":
                    return LanguageHelper.get("Global_Number_of_votes_9");
                case "表决10票数":
                    return LanguageHelper.get("Global_Number_of_votes_10");
                case "表决1":
                    // In the same way, "表决10" does not match the "表决1" case, because the
                    // comparison is on the whole string rather than a prefix.
                    return LanguageHelper.get("Global_Multi_key_Vote_1");
                case "表决2":
                    return LanguageHelper.get("Global_Multi_key_Vote_2");
                case "表决3":
                    return LanguageHelper.get("Global_Multi_key_Vote_3");
                case "表决4":
                    return LanguageHelper.get("Global_Multi_key_Vote_4");
                case "表决5":
                    return LanguageHelper.get("Global_Multi_key_Vote_5");
                case "表决6":
                    return LanguageHelper.get("Global_Multi_key_Vote_6");
                case "表决7":
                    return LanguageHelper.get("Global_Multi_key_Vote_7");
                case "表决8":
                    return LanguageHelper.get("Global_Multi_key_Vote_8");
                case "表决9":
                    return LanguageHelper.get("Global_Multi_key_Vote_9");
                case "表决10":
                    return LanguageHelper.get("Global_Multi_key_Vote_10");
                //2键投票
                case "2键投票":
                    // The two-key voting label and the two parameter labels are the last
                    // voting-related cases.
                    return LanguageHelper.get("Global_2_Key_Voting");
                case "参数2":
                    return LanguageHelper.get("Global_Parameter_2");
                case "参数3":
                    return LanguageHelper.get("Global_Parameter_3");
                //分析
                case "分析模式":
                    // The analysis-mode and voting-analysis labels, followed by the unknown label,
                    // each map to a single Global_ key.
                    return LanguageHelper.get("Global_AnalysisMode");
                case "表决分析":
                    return LanguageHelper.get("Global_VotingAnalysis");
                //未知
                case "未知":
                    return LanguageHelper.get("Global_Unknown");
                //设置界面
                case "网络设置":
                    // The settings screen labels cover the network, logo, tracking host and font
                    // size entries.
                    return LanguageHelper.get("Global_NetworkSettings"); //"网络设置";
                case "台标设置":
                    return LanguageHelper.get("Global_LogoSettings");//"台标设置";
                case "跟踪主机":
                    return LanguageHelper.get("Global_TrackingHosts");//"跟踪主机";
                case "字体大小":
                    return LanguageHelper.get("Global_FontSize"); //"字体大小";
                default:
                    // Any text with no case is returned exactly as given. Already-translated text,
                    // or a string not listed here, passes through unchanged, so calling this twice
                    // on the same label does no harm unless the translated text happens to equal
                    // one of the keys.
                    return Data;
            }
        }
    }
}
