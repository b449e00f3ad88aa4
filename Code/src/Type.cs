/*
 * Enumerations for page kind, login kind and validity rule.
 */
namespace Code
{
    //页面类型TIMEVOTE/WORDPDF
    public enum EPageType
    {
        SCENE_PAGE,///<scene页面也可以说表决页面
        WORDPDF_PAGE,///<显示word或pdf的页面
        EPage_Up,
        /// <summary>
        /// TypeDRAW and TypePDF reuse values 0 and 1, while EPage_Up keeps 2.
        /// </summary>
        TypeDRAW = SCENE_PAGE,
        TypePDF = WORDPDF_PAGE
    };

    public enum ELoginType
    {
        PROJECT_USER_LOGIN, ///<投票管理平台
        ADMIN_USER_LOGIN, ///<后台管理平台
        COMMAND_USER_LOGIN, ///<swith命令行接口，admin模式
        INVALID_USER_LOGIN,///<无效登录
        Vote,
    }

    //表决规则战则类型
    public enum ValidEnum
    {
        时间限制验证,
        永久
    };



};
