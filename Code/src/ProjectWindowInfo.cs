/*
 * Holds, for each of eleven meeting actions (start, end and quit of vote, election and rating,
 * plus start and end of sign), the title of the linked page and that page's id, and moves these
 * pairs to and from one TB_PROJECT_PAGE row. Titles and ids are resolved against the pages of
 * RootNodeSingle's current meeting: SetPageId looks up an id by title, and GetProjectTitleName
 * goes the other way. GetPageID and SetPageId select a slot by its property name given as a
 * string. SaveProjectData builds an INSERT with all 22 values, and LoadProjectData reads them back
 * through the property setters.
 */
using System.Data;
using Code.Sqlite;

namespace Code
{
    public class ProjectWindowInfo
    {
        #region
        /// <summary>
        /// Starts as the localized label for an unactivated page. SaveProjectData reads the field
        /// directly, so this label is saved unchanged if no setter runs.
        /// </summary>
        private string m_StartVote = LanguageHelper.get("set_project_window_unactived_page");

        /// <summary>
        /// The setter turns the Chinese unactivated-page label into the literal text "null". Any
        /// other value is stored as given, including the localized default when it differs from
        /// that label. For example, loading a row whose START_VOTE_PAGE holds 未激活页面 leaves this
        /// property as "null".
        /// </summary>
        public string StartVotePage
        {
            get { return m_StartVote; }
            set
            {
                if (value == "未激活页面")
                {
                    m_StartVote = "null";
                }
                else
                {
                    m_StartVote = value;
                }
            }
        }

        /// <summary>
        /// -1 means no page is linked; GetPageID and GetProjectPageID also return -1 when they find
        /// nothing.
        /// </summary>
        private int m_StartVoteId = -1;

        public int StartVotePageID
        {
            get { return m_StartVoteId; }
            set { m_StartVoteId = value; }
        }
        #endregion
        #region
        /// <summary>
        /// Paired with EndVotePageID and saved in the END_VOTE_PAGE and END_VOTE_PAGE_ID columns.
        /// </summary>
        private string m_EndVote = LanguageHelper.get("set_project_window_unactived_page");

        public string EndVotePage
        {
            get { return m_EndVote; }
            set 
            {
                if (value == "未激活页面")
                {
                    m_EndVote = "null";
                }
                else
                {
                    m_EndVote = value;
                }
            }
        }

        private int m_EndVoteId = -1;

        public int EndVotePageID
        {
            get { return m_EndVoteId; }
            set { m_EndVoteId = value; }
        }
        #endregion
        #region
        /// <summary>
        /// Paired with QuitVotePageID and saved in the QUIT_VOTE_PAGE columns.
        /// </summary>
        private string m_QuitVote = LanguageHelper.get("set_project_window_unactived_page");

        public string QuitVotePage
        {
            get { return m_QuitVote; }
            set 
            {
                if (value == "未激活页面")
                {
                    m_QuitVote = "null";
                }
                else
                {
                    m_QuitVote = value;
                }
            }
        }

        private int m_QuitVoteId = -1;

        public int QuitVotePageID
        {
            get { return m_QuitVoteId; }
            set { m_QuitVoteId = value; }
        }
        #endregion
        #region
        /// <summary>
        /// Paired with StartElectionPageID and saved in the START_ELECTION_PAGE columns.
        /// </summary>
        private string m_StartElection = LanguageHelper.get("set_project_window_unactived_page");

        public string StartElectionPage
        {
            get { return m_StartElection; }
            set
            {
                if (value == "未激活页面")
                {
                    m_StartElection = "null";
                }
                else
                {
                    m_StartElection = value;
                }
            }
        }

        private int m_StartElectionId = -1;

        public int StartElectionPageID
        {
            get { return m_StartElectionId; }
            set { m_StartElectionId = value; }
        }
        #endregion
        #region
        /// <summary>
        /// Paired with EndElectionPageID and saved in the END_ELECTION_PAGE columns.
        /// </summary>
        private string m_EndElection = LanguageHelper.get("set_project_window_unactived_page");

        public string EndElectionPage
        {
            get { return m_EndElection; }
            set
            {
                if (value == "未激活页面")
                {
                    m_EndElection = "null";
                }
                else
                {
                    m_EndElection = value;
                }
            }
        }

        private int m_EndElectionId = -1;

        public int EndElectionPageID
        {
            get { return m_EndElectionId; }
            set { m_EndElectionId = value; }
        }
        #endregion
        #region
        /// <summary>
        /// Saved in the columns spelled QUIT_ELECTON_PAGE and QUIT_ELECTON_PAGE_ID, and read back
        /// under the same names. The save and load code must keep the same spelling.
        /// </summary>
        private string m_QuitElection = LanguageHelper.get("set_project_window_unactived_page");

        public string QuitElectionPage
        {
            get { return m_QuitElection; }
            set
            {
                if (value == "未激活页面")
                {
                    m_QuitElection = "null";
                }
                else
                {
                    m_QuitElection = value;
                }
            }
        }

        private int m_QuitElectionId = -1;

        public int QuitElectionPageID
        {
            get { return m_QuitElectionId; }
            set { m_QuitElectionId = value; }
        }
        #endregion
        #region
        /// <summary>
        /// Paired with StartRatingPageID and saved in the START_RATING_PAGE columns.
        /// </summary>
        private string m_StartRating = LanguageHelper.get("set_project_window_unactived_page");

        public string StartRatingPage
        {
            get { return m_StartRating; }
            set
            {
                if (value == "未激活页面")
                {
                    m_StartRating = "null";
                }
                else
                {
                    m_StartRating = value;
                }
            }
        }

        private int m_StartRatingId = -1;

        public int StartRatingPageID
        {
            get { return m_StartRatingId; }
            set { m_StartRatingId = value; }
        }
        #endregion
        #region
        /// <summary>
        /// Paired with EndRatingPageID and saved in the END_RATING_PAGE columns.
        /// </summary>
        private string m_EndRating = LanguageHelper.get("set_project_window_unactived_page");

        public string EndRatingPage
        {
            get { return m_EndRating; }
            set
            {
                if (value == "未激活页面")
                {
                    m_EndRating = "null";
                }
                else
                {
                    m_EndRating = value;
                }
            }
        }

        private int m_EndRatingId = -1;

        public int EndRatingPageID
        {
            get { return m_EndRatingId; }
            set { m_EndRatingId = value; }
        }
        #endregion
        #region
        /// <summary>
        /// Paired with QuitRatingPageID and saved in the QUIT_RATING_PAGE columns.
        /// </summary>
        private string m_QuitRating = LanguageHelper.get("set_project_window_unactived_page");

        public string QuitRatingPage
        {
            get { return m_QuitRating; }
            set
            {
                if (value == "未激活页面")
                {
                    m_QuitRating = "null";
                }
                else
                {
                    m_QuitRating = value;
                }
            }
        }

        private int m_QuitRatingId = -1;

        public int QuitRatingPageID
        {
            get { return m_QuitRatingId; }
            set { m_QuitRatingId = value; }
        }
        #endregion
        #region
        /// <summary>
        /// Paired with StartSignPageID and saved in the START_SIGN_PAGE columns. The sign group has
        /// no quit slot.
        /// </summary>
        private string m_StartSign = LanguageHelper.get("set_project_window_unactived_page");

        public string StartSignPage
        {
            get { return m_StartSign; }
            set
            {
                if (value == "未激活页面")
                {
                    m_StartSign = "null";
                }
                else
                {
                    m_StartSign = value;
                }
            }
        }

        private int m_StartSignId = -1;

        public int StartSignPageID
        {
            get { return m_StartSignId; }
            set { m_StartSignId = value; }
        }
        #endregion

        #region
        /// <summary>
        /// Paired with EndSignPageID and saved in the END_SIGN_PAGE columns.
        /// </summary>
        private string m_EndSign = LanguageHelper.get("set_project_window_unactived_page");

        public string EndSignPage
        {
            get { return m_EndSign; }
            set
            {
                if (value == "未激活页面")
                {
                    m_EndSign = "null";
                }
                else
                {
                    m_EndSign = value;
                }
            }
        }

        private int m_EndSignId = -1;

        public int EndSignPageID
        {
            get { return m_EndSignId; }
            set { m_EndSignId = value; }
        }
        #endregion
        /// <summary>
        /// The singleton is captured once, but each lookup reads CurMeet when it runs, so it sees
        /// whichever meeting is current at that moment.
        /// </summary>
        private RootNodeSingle m_RootNodeSingle = RootNodeSingle.GetInstance();
        /// <summary>
        /// mode ProjectWindowInfo的属性名称
        /// </summary>
        /// <param name="mode"></param>
        public int GetPageID(string mode)
        {
            // The mode must match a property name exactly, case included. For example,
            // "EndRatingPage" returns EndRatingPageID, while "endratingpage" falls to the default
            // and returns -1.
            switch (mode)
            {
                case "StartVotePage":
                    return StartVotePageID;
                case "EndVotePage":
                    return EndVotePageID;
                case "QuitVotePage":
                    return QuitVotePageID;
                case "StartElectionPage":
                    return StartElectionPageID;
                case "EndElectionPage":
                    return EndElectionPageID;
                case "QuitElectionPage":
                    return QuitElectionPageID;
                case "StartRatingPage":
                    return StartRatingPageID;
                case "EndRatingPage":
                    return EndRatingPageID;
                case "QuitRatingPage":
                    return QuitRatingPageID;
                case "StartSignPage":
                    return StartSignPageID;
                case "EndSignPage":
                    return EndSignPageID;
                default:
                    return -1;

            }
        }
        /// <summary>
        /// 刷新页面id
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="titlename"></param>
        public void SetPageId(string mode, string titlename)
        {
            // Only the id of the slot is refreshed; its title property is left as it was. A mode
            // that matches no case changes nothing, and a title not found in the current meeting
            // sets the id to -1.
            switch (mode)
            {
                case "StartVotePage":
                    StartVotePageID = GetProjectPageID(titlename);
                    break;
                case "EndVotePage":
                    EndVotePageID = GetProjectPageID(titlename);
                    break;
                case "QuitVotePage":
                    QuitVotePageID = GetProjectPageID(titlename);
                    break;
                case "StartElectionPage":
                    StartElectionPageID = GetProjectPageID(titlename);
                    break;
                case "EndElectionPage":
                    EndElectionPageID = GetProjectPageID(titlename);
                    break;
                case "QuitElectionPage":
                    QuitElectionPageID = GetProjectPageID(titlename);
                    break;
                case "StartRatingPage":
                    StartRatingPageID = GetProjectPageID(titlename);
                    break;
                case "EndRatingPage":
                    EndRatingPageID = GetProjectPageID(titlename);
                    break;
                case "QuitRatingPage":
                    QuitRatingPageID = GetProjectPageID(titlename);
                    break;
                case "StartSignPage":
                    StartSignPageID = GetProjectPageID(titlename);
                    break;
                case "EndSignPage":
                    EndSignPageID = GetProjectPageID(titlename);
                    break;
            }
        }

        /// <summary>
        /// Scans the current meeting's pages in order. When titles repeat, the first page whose
        /// TitleName equals titlename wins, using the ordinal, case-sensitive string ==. Returns -1
        /// when no page matches.
        /// </summary>
        public int GetProjectPageID(string titlename)
        {
            foreach (BDigForm child in m_RootNodeSingle.CurMeet.ListNodes)
            {
                if (child.TitleName == titlename)
                {
                    return child.PageId;
                }
            }
            return -1;
        }

        /// <summary>
        /// Inverse of GetProjectPageID: returns the title of the first page with this id, or null
        /// when none matches, for example for the -1 default.
        /// </summary>
        public string GetProjectTitleName(int id)
        {
            foreach (BDigForm child in m_RootNodeSingle.CurMeet.ListNodes)
            {
                if (child.PageId == id)
                {
                    return child.TitleName;
                }
            }
            return null;
        }

        public void SaveProjectData(DigSqlite sqlite)
        {
            // The parameters below are bound to the backing fields rather than the properties, so
            // the saved titles are exactly what the setters stored, including the "null" text.
            GSQLiteCommand c = new GSQLiteCommand();
            c.GCommandText = "INSERT INTO TB_PROJECT_PAGE(START_VOTE_PAGE,START_VOTE_PAGE_ID,END_VOTE_PAGE,END_VOTE_PAGE_ID,QUIT_VOTE_PAGE,QUIT_VOTE_PAGE_ID,START_ELECTION_PAGE,START_ELECTION_PAGE_ID,END_ELECTION_PAGE,END_ELECTION_PAGE_ID,QUIT_ELECTON_PAGE,QUIT_ELECTON_PAGE_ID,START_RATING_PAGE,START_RATING_PAGE_ID,\n" +
            "END_RATING_PAGE,END_RATING_PAGE_ID,QUIT_RATING_PAGE,QUIT_RATING_PAGE_ID,START_SIGN_PAGE,START_SIGN_PAGE_ID,END_SIGN_PAGE,END_SIGN_PAGE_ID) VALUES(@startvote,@startvoteid,@endvote,@endvoteid,@quitvote,@quitvoteid,@startelection,@startelectionid,@endelection,@endelectionid,@quitelection,@quitelectionid,@startrating,@startratingid,@endrating,@endratingid,@quitrating,@quitratingid,\n" +
            "@startsign,@startsignid,@endsign,@endsignid)";
            c.ParametersAddWithValue("@startvote", m_StartVote);
            c.ParametersAddWithValue("@startvoteid", m_StartVoteId);
            c.ParametersAddWithValue("@endvote", m_EndVote);
            c.ParametersAddWithValue("@endvoteid", m_EndVoteId);
            c.ParametersAddWithValue("@quitvote", m_QuitVote);
            c.ParametersAddWithValue("@quitvoteid", m_QuitVoteId);
            c.ParametersAddWithValue("@startelection", m_StartElection);
            c.ParametersAddWithValue("@startelectionid", m_StartElectionId);
            c.ParametersAddWithValue("@endelection", m_EndElection);
            c.ParametersAddWithValue("@endelectionid", m_EndElectionId);
            c.ParametersAddWithValue("@quitelection", m_QuitElection);
            c.ParametersAddWithValue("@quitelectionid", m_QuitElectionId);
            c.ParametersAddWithValue("@startrating", m_StartRating);
            c.ParametersAddWithValue("@startratingid", m_StartRatingId);
            c.ParametersAddWithValue("@endrating", m_EndRating);
            c.ParametersAddWithValue("@endratingid", m_EndRatingId);
            c.ParametersAddWithValue("@quitrating", m_QuitRating);
            c.ParametersAddWithValue("@quitratingid", m_QuitRatingId);
            c.ParametersAddWithValue("@startsign", m_StartSign);
            c.ParametersAddWithValue("@startsignid", m_StartSignId);
            c.ParametersAddWithValue("@endsign", m_EndSign);
            c.ParametersAddWithValue("@endsignid", m_EndSignId);
            // No command is run in this method; the built command is handed to
            // InsertIntoSQLiteCmdList.
            sqlite.InsertIntoSQLiteCmdList(c);
        }

        public void LoadProjectData(DigSqlite sqlite)
        {
            // An empty table skips the loop and leaves every slot at its current values.
            DataTable dt = sqlite.GetTabelProject_Page();
            if (dt.Rows.Count > 0)
            {
                // Each row overwrites all 22 values, so when there are several rows the last one
                // read wins.
                foreach (DataRow dr in dt.Rows)
                {
                    // Titles go through the setters, so a stored Chinese unactivated-page label
                    // becomes "null" again. Ids go through int.Parse, which throws on an empty or
                    // non-numeric cell, such as a DBNull whose ToString is empty.
                    StartVotePage = dr["START_VOTE_PAGE"].ToString();
                    StartVotePageID = int.Parse(dr["START_VOTE_PAGE_ID"].ToString());
                    EndVotePage = dr["END_VOTE_PAGE"].ToString();
                    EndVotePageID = int.Parse(dr["END_VOTE_PAGE_ID"].ToString());
                    QuitVotePage = dr["QUIT_VOTE_PAGE"].ToString();
                    QuitVotePageID = int.Parse(dr["QUIT_VOTE_PAGE_ID"].ToString());
                    StartElectionPage = dr["START_ELECTION_PAGE"].ToString();
                    StartElectionPageID = int.Parse(dr["START_ELECTION_PAGE_ID"].ToString());
                    EndElectionPage = dr["END_ELECTION_PAGE"].ToString();
                    EndElectionPageID = int.Parse(dr["END_ELECTION_PAGE_ID"].ToString());
                    QuitElectionPage = dr["QUIT_ELECTON_PAGE"].ToString();
                    QuitElectionPageID = int.Parse(dr["QUIT_ELECTON_PAGE_ID"].ToString());
                    StartRatingPage = dr["START_RATING_PAGE"].ToString();
                    StartRatingPageID = int.Parse(dr["START_RATING_PAGE_ID"].ToString());
                    EndRatingPage = dr["END_RATING_PAGE"].ToString();
                    EndRatingPageID = int.Parse(dr["END_RATING_PAGE_ID"].ToString());
                    QuitRatingPage = dr["QUIT_RATING_PAGE"].ToString();
                    QuitRatingPageID = int.Parse(dr["QUIT_RATING_PAGE_ID"].ToString());
                    StartSignPage = dr["START_SIGN_PAGE"].ToString();
                    StartSignPageID = int.Parse(dr["START_SIGN_PAGE_ID"].ToString());
                    EndSignPage = dr["END_SIGN_PAGE"].ToString();
                    EndSignPageID = int.Parse(dr["END_SIGN_PAGE_ID"].ToString());
                }
            }
        }
    }
}
