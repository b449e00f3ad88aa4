/*
 * Plain holder pairing a page's title with its numeric page id, each exposed through a get/set
 * property.
 */
namespace Code.DataInfo
{
    //某个页面的常用数据，主要是TIMEVOTE和VOTESOSOON结束时，要显示的数据
    public class ShowPageInfo
    {
        private string m_titleName;

        public string TitleName
        {
            get { return m_titleName; }
            set { m_titleName = value; }
        }
        private int m_pageId;

        public int PageId
        {
            get { return m_pageId; }
            set { m_pageId = value; }
        }
    }
}
