/*
 * Wraps one read-only string for handlers of the zoom-scale box; the text is set only in the
 * constructor.
 */
namespace DrawTools
{
    public delegate void SacaleComboxEventHandler(SacaleComboxEventArgrs e);

    /// <summary>
    /// 缩放框要显示的比例文字，如 "150%"。
    /// </summary>
    public class SacaleComboxEventArgrs : System.EventArgs
    {
        public SacaleComboxEventArgrs(string s)
        {
            SacaleText = s;
        }

        public string SacaleText { get; private set; }
    }
}
