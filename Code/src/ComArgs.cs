/*
 * Holds connection defaults and a list of vote notes keyed by time, and moves that list to and
 * from the VOTE_NOTES table of a meeting database. SaveData packs each entry's key and discussion
 * name into the DATETIME column as key, comma, name, and hands one INSERT per entry to the sqlite
 * object. LodeData splits that column back apart and adds entries to SignVoteList.
 */
using Code.Sqlite;
using System;
using System.Collections.Generic;
using System.Data;

namespace Code
{
    public class VoteInfomation
    {
        public String discussionName;
        public String mode;
        public String time;

        public VoteInfomation()
        {
        }
    }
    public class ComArgs
    {
        public string HostIp = "192.168.10.100";
        public string BakIp = "192.168.11.100";
        public string Mac = "00:08:DC:00:11:22";
        public Dictionary<String, VoteInfomation> SignVoteList = new Dictionary<string, VoteInfomation>();
        public void SaveData(DigSqlite sqlite)
        {
            // One INSERT command per entry is passed to InsertIntoSQLiteCmdList, and an empty
            // dictionary adds none.
            foreach (KeyValuePair<String, VoteInfomation> model in SignVoteList)
            {
                GSQLiteCommand sqlCommand = new GSQLiteCommand();
                sqlCommand.GCommandText = "INSERT INTO VOTE_NOTES(DATETIME,VOTE_MODE) VALUES(@datetime,@votemode);";
                // Example: key "10:30" with discussion "Budget" stores "10:30,Budget". A null
                // discussion name concatenates as empty and stores "10:30,".
                sqlCommand.ParametersAddWithValue("@datetime", model.Key.ToString()+","+ model.Value.discussionName);
                sqlCommand.ParametersAddWithValue("@votemode", model.Value.mode ?? "");
                sqlite.InsertIntoSQLiteCmdList(sqlCommand);
            }
        }

        public void LodeData(DigSqlite dig)
        {
            DataTable dt = dig.GetTableVote_Notes("");
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string datetimestr = dr["DATETIME"].ToString();
                    string discussionName = "";
                    string time = "";
                    // Split breaks the text at every comma but only the first two parts are kept.
                    // "10:30,Budget" gives time "10:30" and name "Budget", "10:30," gives an empty
                    // name, and text after a second comma is dropped.
                    if (datetimestr.IndexOf(',') >= 0)
                    {
                        string[] strsplit = datetimestr.Split(',');
                        time = strsplit[0];
                        discussionName = strsplit[1];
                    }
                    else
                    {
                        time = datetimestr;
                    }
                    string mode = dr["VOTE_MODE"].ToString();
                    // time serves as both the dictionary key and VoteInfomation.time. A time
                    // already in SignVoteList makes Dictionary.Add throw.
                    SignVoteList.Add(time, new VoteInfomation() { mode = mode, time = time, discussionName = discussionName });
                }
            }
        }
    }
}
