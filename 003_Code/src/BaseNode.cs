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

namespace Code
{
    public class BaseNode : IBaseNode
    {
        public bool ListNodeAdd(IBaseNode node) { throw new NotImplementedException(); }
        public IBaseNode ListNodeAt(int index) { throw new NotImplementedException(); }
        public int DectNodeCount { get; set; }
        public IBaseNode ListNodeFindChirdByName(string name) { throw new NotImplementedException(); }
        public IBaseNode ListNodeFindChirdByObj(IBaseNode bNode) { throw new NotImplementedException(); }
        public void ListNodeRemove(string name) { throw new NotImplementedException(); }
        public List<IBaseNode> ListNodes { get; set; }
        public IEnumerable DictValueEnumes { get; set; }
        public bool IsLock { get; set; }
        public IBaseNode NodeParent { get; set; }
        public EnumNoteType NodeType { get; set; }
        public string TitleName { get; set; }
        public TreeNode TreeNodeClone { get; set; }
    }
}
