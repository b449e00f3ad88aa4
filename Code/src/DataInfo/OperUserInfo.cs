/*
 * An operator account shown as one ListView row: the user name is the item text, and sub-items
 * show the masked password and three Yes/No flags. The setters keep each boolean field and its
 * column text in step. The password lives in a private field and reaches the row only through
 * PasswdVisble. createDefaultUser builds a starter list of three accounts, and GetSubClone copies
 * an account into a fresh row.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Code.DataInfo
{
    public class OperUserInfo : ListViewItem
    {
        public OperUserInfo()
        {
            this.Text = string.Empty;
            // ListViewItem already holds one sub-item for Text, so adding these four gives indexes
            // 0 to 4: name, password mask, IsProj, IsAdmin and IsCommon.
            string[] items = { "******", "No", "No", "No" };
            SubItems.AddRange(items);
        }

        /// <summary>
        /// The three accounts differ in their flags: the first has all three set, the second lacks
        /// IsProj, and the third has only IsCommon.
        /// </summary>
        static public List<OperUserInfo> createDefaultUser()
        {
            List<OperUserInfo> user = new List<OperUserInfo>();
            OperUserInfo item = new OperUserInfo();
            item.UserName = "root";
            item.Passwd = "root";
            item.IsAdmin = true;
            item.IsCommon = true;
            item.IsProj = true;
            user.Add(item);
            item = new OperUserInfo();
            item.UserName = "system";
            item.Passwd = "system";
            item.IsAdmin = true;
            item.IsCommon = true;
            item.IsProj = false;
            user.Add(item);
            item = new OperUserInfo();
            item.UserName = "user";
            item.Passwd = "user";
            item.IsAdmin = false;
            item.IsCommon = true;
            item.IsProj = false;
            user.Add(item);
            return user;
        }

        /// <summary>
        /// Copies through the setters so the new row's columns are rebuilt. Column 1 stays masked,
        /// because the visibility choice is not stored.
        /// </summary>
        public OperUserInfo GetSubClone()
        {
            OperUserInfo item = new OperUserInfo();
            item.UserName = UserName;
            item.Passwd = Passwd;
            item.IsAdmin = IsAdmin;
            item.IsCommon = IsCommon;
            item.IsProj = IsProj;
            return item;
        }

        /// <summary>
        /// This property is write-only. Changing Passwd later does not refresh column 1, so set
        /// this again to redisplay the password.
        /// </summary>
        public bool PasswdVisble
        {
            set
            {
                if (value)
                {
                    SubItems[1].Text = m_passwd;
                }
                else
                {
                    SubItems[1].Text = "*****";
                }
            }
        }
        public string UserName
        {
            get { return SubItems[0].Text; }
            set { SubItems[0].Text = value; }
        }
        private string m_passwd = string.Empty;
        public string Passwd { get { return m_passwd; } set { m_passwd = value; } }

        private bool m_isProj;
        public bool IsProj
        {
            get { return m_isProj; }
            set { m_isProj = value;
                if (m_isProj)
                {
                    SubItems[2].Text = "Yes";
                }
                else
                {
                    SubItems[2].Text = "No";
                }
            }
        }

        private bool m_isAdmin;
        public bool IsAdmin
        {
            get { return m_isAdmin; }
            set { m_isAdmin = value;
                if (m_isAdmin)
                {
                    SubItems[3].Text = "Yes";
                }
                else
                {
                    SubItems[3].Text = "No";
                }
            }
        }

        private bool m_isCommon;
        public bool IsCommon
        {
            get { return m_isCommon; }
            set { m_isCommon = value;
                if (m_isCommon)
                {
                    SubItems[4].Text = "Yes";
                }
                else
                {
                    SubItems[4].Text = "No";
                }
            }
        }
    }//EOF
}
