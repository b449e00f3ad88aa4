using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Code;
using Code.DataInfo;
using Code.Sqlite;
using NetCommunicate;

namespace Code.DataInfo
{
    public class VoteCountdown : IDisposable
    {
        public VoteCountdown(string discussionName, TimeSpan ts) { }
        public event EventHandler EndVoteEvent;
        public void Start() { throw new NotImplementedException(); }
        public void Dispose() { throw new NotImplementedException(); }
    }
}
