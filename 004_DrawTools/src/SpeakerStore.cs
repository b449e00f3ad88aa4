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
using KaiwaProjects;

namespace DrawTools
{
    public class SpeakerStore
    {
        public SpeakerStore(DrawArea drawArea, int micId, string name, string sex, bool isMaster) { }
        public bool IsMaster;
        public string Name;
        public string Sex;
        public string ShowDateTime;
        public void Start() { throw new NotImplementedException(); }
        public void Stop() { throw new NotImplementedException(); }
    }
}
