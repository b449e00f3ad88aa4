/*
 * Holds the tree plumbing shared by the meeting-tree nodes: an ordered child list, a parent link,
 * a title and a lock flag. Children enter only through ListNodeAdd, which rejects a title already
 * used by a sibling and sets the child's parent. Lookup and removal by title scan the list in
 * order. NodeType has no setter, so subclasses assign m_NodeType in their constructors.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Code.DataInfo;

namespace Code
{
    /// <summary>
    /// 会议树节点的公共部分（根节点、会议节点）：子节点列表、父节点、标题和锁定状态。
    /// 与BDigForm中的IBaseNode实现相同。
    /// </summary>
    public class BaseNode : IBaseNode
    {
        /// <summary>
        /// 保存当前子对象
        /// </summary>
        private List<IBaseNode> m_ListNodes = new List<IBaseNode>();

        /// <summary>
        /// 保存当前父对象
        /// </summary>
        private IBaseNode m_NodeParent = null;

        /// <summary>
        /// 节点名字
        /// </summary>
        private string m_TitleName = string.Empty;

        /// <summary>
        /// 是否锁定
        /// </summary>
        private bool m_IsLock = false;

        /// <summary>
        /// 节点类型
        /// </summary>
        protected EnumNoteType m_NodeType;

        /// <summary>
        /// 节点名字
        /// </summary>
        public virtual string TitleName { get { return this.m_TitleName; } set { this.m_TitleName = value; } }

        /// <summary>
        /// 节点类型
        /// </summary>
        public EnumNoteType NodeType { get { return this.m_NodeType; } }

        /// <summary>
        /// 是否锁定
        /// </summary>
        public bool IsLock { get { return this.m_IsLock; } set { this.m_IsLock = value; } }

        /// <summary>
        /// 保存当前子对象
        /// </summary>
        public List<IBaseNode> ListNodes { get { return this.m_ListNodes; } }

        /// <summary>
        /// 保存当前父对象
        /// </summary>
        public IBaseNode NodeParent { get { return this.m_NodeParent; } set { this.m_NodeParent = value; } }

        /// <summary>
        /// 获取子对象枚举
        /// </summary>
        public IEnumerable DictValueEnumes
        {
            get
            {
                // The children are yielded lazily, so adding or removing children while a caller
                // enumerates makes the List enumerator throw InvalidOperationException.
                foreach (IBaseNode node in m_ListNodes)
                    yield return node;
            }
        }

        /// <summary>
        /// 复制节点的结构（每次一个新的TreeNode）
        /// </summary>
        public virtual TreeNode TreeNodeClone
        {
            // Each call builds a fresh TreeNode that carries only the title and no child nodes.
            get { return new TreeNode(this.TitleName); }
        }

        /// <summary>
        /// 获取子对象数目
        /// </summary>
        public int DectNodeCount
        {
            get { return this.m_ListNodes.Count; }
        }

        /// <summary>
        /// 获取索引值
        /// </summary>
        public IBaseNode ListNodeAt(int index)
        {
            // On a List, ElementAt uses the indexer, so an out-of-range index throws
            // ArgumentOutOfRangeException.
            return m_ListNodes.ElementAt(index);
        }

        /// <summary>
        /// 增加子对象，同级名字不能重复
        /// </summary>
        public bool ListNodeAdd(IBaseNode node)
        {
            // Titles are compared with string Equals, which is exact and case-sensitive, so "Meet"
            // and "meet" can both be added under one parent.
            if (this.ListNodeFindChirdByName(node.TitleName) != null)
            {
                return false;
            }
            // The parent is set only when the add succeeds; a rejected node keeps its old parent.
            node.NodeParent = this;
            m_ListNodes.Add(node);
            return true;
        }

        /// <summary>
        /// 通过名字查找子对象
        /// </summary>
        public IBaseNode ListNodeFindChirdByName(string name)
        {
            foreach (IBaseNode node in this.m_ListNodes)
            {
                if (node.TitleName.Equals(name))
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// 通过对象查找子对象
        /// </summary>
        public IBaseNode ListNodeFindChirdByObj(IBaseNode bNode)
        {
            foreach (IBaseNode node in this.m_ListNodes)
            {
                // Matching uses the Equals that the node's type defines.
                if (node.Equals(bNode))
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// 删除子对象
        /// </summary>
        public void ListNodeRemove(string name)
        {
            IBaseNode node = this.ListNodeFindChirdByName(name);
            if (node != null)
            {
                // The removed child's NodeParent is left unchanged.
                m_ListNodes.Remove(node);
            }
        }
    }
}
