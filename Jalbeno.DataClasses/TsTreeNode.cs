using System.Collections.Generic;

namespace Jalbeno.DataClasses
{
    /// <summary>A node of a selection tree: Name is the value sent back by clients, Caption what is shown.</summary>
    public class TsTreeNode
    {
        public TsTreeNode(string name, string caption)
        {
            Name = name;
            Caption = caption;
        }

        public string Name { get; }
        public string Caption { get; set; }
        public bool IsExpanded { get; set; }
        public List<TsTreeNode> ChildNodes { get; } = new List<TsTreeNode>();

        public TsTreeNode Add(string name, string caption)
        {
            var node = new TsTreeNode(name, caption);
            ChildNodes.Add(node);
            return node;
        }
    }
}
