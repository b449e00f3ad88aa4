/*
 * Contract for a node in a tree of root, meeting and page nodes. Each node holds child nodes, a
 * parent link, a lock flag and a title, and can produce a WinForms TreeNode.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Code.DataInfo
{
    public enum EnumNoteType
    {
        ROOT_TYPE,
        MEET_TYPE,
        PAGE_TYPE
    };

    public interface IBaseNode
    {
        bool ListNodeAdd(IBaseNode node);
        IBaseNode ListNodeAt(int index);
        int DectNodeCount { get; }
        IBaseNode ListNodeFindChirdByName(string name);
        IBaseNode ListNodeFindChirdByObj(IBaseNode bNode);
        void ListNodeRemove(string name);
        List<IBaseNode> ListNodes { get; }
        IEnumerable DictValueEnumes { get; }
        bool IsLock { get; set; }
        IBaseNode NodeParent { get; set; }
        EnumNoteType NodeType { get; }
        string TitleName { get; set; }
        TreeNode TreeNodeClone { get; }
    }
}
