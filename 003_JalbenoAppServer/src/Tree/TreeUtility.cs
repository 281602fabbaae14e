/*
 * Prunes generic trees with a predicate and converts a helper tree into TreeNode form. Each method
 * returns the nodes and also passes back a flat list of node props through an out parameter.
 */
using Microsoft.IdentityModel.Tokens;
using Jalbeno.DataClasses;

namespace Jalbeno.AppServer.Tree;

public static class TreeUtility
{
    public static List<TreeNode<T>> PruneTree<T>(List<TreeNode<T>> tree, Func<TreeNode<T>, bool> condition,
        out List<T> nodeValues)
        where T : class?
    {
        var buffer = new List<TreeNode<T>>();
        nodeValues = new List<T>();

        foreach (var node in tree)
        {
            // A node survives only if it passes the condition and is either a leaf or keeps at
            // least one child after recursion. For example, a passing parent whose two leaves both
            // fail is dropped as well. Kept parents are changed in place, and their props come
            // before their descendants' props in nodeValues.
            if (condition(node))
            {
                if (node.Children.IsNullOrEmpty())
                {
                    buffer.Add(node);
                    nodeValues.Add(node.NodeProps);
                }
                else
                {
                    var children = PruneTree(node.Children, condition, out var values);
                    if (!children.IsNullOrEmpty())
                    {
                        node.Children = children;
                        nodeValues.Add(node.NodeProps);
                        nodeValues.AddRange(values);
                        buffer.Add(node);
                    }
                }
            }
        }

        return buffer.ToList();
    }

    public static List<TreeNode<Empty>> GetTreeNodesFromTreeViewHelperTree(TsTreeNode tree,
        out List<Empty> nodeValues, string? parentId = null)
    {
        nodeValues = new List<Empty>();
        List<TreeNode<Empty>>? childNodes = null;

        var nodeValueBuffer = new List<Empty>();

        tree.ChildNodes.ToList().ForEach(childNode =>
        {
            // The list is created only for the first child, so a node without child nodes keeps
            // Children null rather than empty.
            childNodes ??= new List<TreeNode<Empty>>();
            childNodes.AddRange(GetTreeNodesFromTreeViewHelperTree(childNode, out var childNodeValues, tree.Name));
            nodeValueBuffer.AddRange(childNodeValues);
        });

        nodeValues.AddRange(nodeValueBuffer);

        // The result is always a one-element list that wraps this node, which lets the recursion
        // above append each child's result with AddRange.
        var treeNodes = new List<TreeNode<Empty>>()
        {
            new()
            {
                Value = tree.Name,
                Label = tree.Caption,
                PreOpened = tree.IsExpanded,
                Children = childNodes
            }
        };

        return treeNodes;
    }

    /// <summary>
    /// Props type that carries no data, for trees that need only value, label and structure.
    /// </summary>
    public record Empty
    {
    }
}
