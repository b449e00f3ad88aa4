namespace Code.DigFrm
{
    /// <summary>
    /// 工程信息设置。会议管理打开会议属性前把 vc.TAG 置为 "Unchecked"。
    /// </summary>
    public class ProjectInfoSetFrm : System.Windows.Forms.Form
    {
        public static ProjectInfoSetVc vc = new ProjectInfoSetVc();
    }

    public class ProjectInfoSetVc
    {
        public string TAG;
    }
}
