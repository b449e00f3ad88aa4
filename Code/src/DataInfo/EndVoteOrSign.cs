/*
 * Plain holder of a time string, mode string, data table and discussion name.
 */
using System.Data;
using System.Windows.Forms;

namespace Code.DataInfo
{
    class EndVoteOrSign
    {
        public string CurruntTime;
        public string CurMode;
        public DataTable Table;
        public string discussionName = "";
    }
}
