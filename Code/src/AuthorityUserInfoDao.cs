/*
 * Serializable containers for operator accounts: a list wrapper holding OperUserInfoFile entries,
 * each with a user name, a password string that starts empty, and three independent flags for
 * admin, project and common roles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Code
{
    [Serializable]
    public class ListOperUserInfoFile
    {
        /// <summary>
        /// Initialized to an empty list, so a new wrapper reports zero users instead of null.
        /// </summary>
        public List<OperUserInfoFile> _OperUserInfoFile = new List<OperUserInfoFile>();
    }
    [Serializable]
    public class OperUserInfoFile
    {
        private string _UserName;
        private string _passwd = string.Empty;
        private bool m_isAdmin;
        private bool m_isProj;
        private bool m_isCommon;

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string Passwd
        {
            get { return _passwd; }
            set { _passwd = value; }
        }

        public bool IsProj
        {
            get { return m_isProj; }
            set { m_isProj = value; }
        }

        public bool IsAdmin
        {
            get { return m_isAdmin; }
            set { m_isAdmin = value; }
        }

        public bool IsCommon
        {
            get { return m_isCommon; }
            set { m_isCommon = value; }
        }
    }
}
