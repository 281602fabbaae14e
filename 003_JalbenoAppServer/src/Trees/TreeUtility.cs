/*
 * Filters and converts trees of TreeNode. PruneTree keeps nodes that meet a condition and lifts
 * matching descendants of failing nodes up to the failing node's level.
 * GetTreeNodesFromTreeViewHelperTree recursively turns a TsTreeNode into TreeNode<Empty> and
 * collects the names of expanded nodes.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using System.Linq;
using Microsoft.IdentityModel.Tokens;

namespace Jalbeno.AppServer.Trees;

using Jalbeno.Framework.Extensions;

public static class TreeUtility
{
    /// <summary>
    /// Example: root A fails and has leaf children B, which passes, and C, which fails; the result
    /// is [B], with A dropped and B lifted to the top level.
    /// </summary>
    public static List<TreeNode<T>> PruneTree<T>(List<TreeNode<T>> tree, System.Func<TreeNode<T>, bool> condition, out List<T> nodeValues) where T : class
    {
        var buffer = new List<TreeNode<T>>();
        nodeValues = new List<T>();
        foreach (var node in tree)
        {
            if (condition(node))
            {
                if (node.Children.IsNullOrEmpty())
                {
                    buffer.Add(node);
                    nodeValues.Add(node.NodeProps);
                }
                else
                {
                    // A matching parent survives only if some descendant survives, so a matching
                    // parent whose whole subtree is pruned is dropped.
                    var subTree = PruneTree(node.Children, condition, out var childNodeValues);
                    if (!subTree.IsNullOrEmpty())
                    {
                        // This replaces Children on the input node itself, so the caller's tree is
                        // changed in place; the parent's props are listed before its descendants'
                        // props.
                        node.Children = subTree;
                        nodeValues.Add(node.NodeProps);
                        nodeValues.AddRange(childNodeValues);
                        buffer.Add(node);
                    }
                }
            }
            else if (!node.Children.IsNullOrEmpty())
            {
                var subTree = PruneTree(node.Children, condition, out var childNodeValues);
                if (!subTree.IsNullOrEmpty())
                {
                    nodeValues.AddRange(childNodeValues);
                    buffer.AddRange(subTree);
                }
            }
        }

        return buffer.ToList();
    }

    /// <summary>
    /// Returns a one-element list that wraps the given node, with its converted children beneath
    /// it.
    /// </summary>
    public static List<TreeNode<Empty>> GetTreeNodesFromTreeViewHelperTree(TsTreeNode node, out List<Empty> nodeValues,
        out Dictionary<string, bool> preOpenedState)
    {
        nodeValues = new List<Empty>();
        preOpenedState = new Dictionary<string, bool>();
        List<TreeNode<Empty>> childNodes = null;
        var nodeValueBuffer = new List<Empty>();
        var preOpenedValueBuffer = new Dictionary<string, bool>();
        node.ChildNodes.ToList().ForEach(childNode =>
        {
            // The list is created only when a child exists, so a leaf gets null Children rather
            // than an empty list.
            childNodes ??= new List<TreeNode<Empty>>();
            childNodes.AddRange(GetTreeNodesFromTreeViewHelperTree(childNode, out var childNodeValues, out var childPreOpenedState));
            nodeValueBuffer.AddRange(childNodeValues);
            preOpenedValueBuffer.AddRange(childPreOpenedState);
        });
        nodeValues.AddRange(nodeValueBuffer);
        preOpenedState.AddRange(preOpenedValueBuffer);
        var result = new List<TreeNode<Empty>> { new()
        {
            Value = node.Name,
            Label = node.Caption,
            Children = childNodes
        }};
        // Only expanded nodes are recorded, keyed by Name, so names of collapsed nodes are absent
        // rather than false.
        if (node.IsExpanded)
        {
            preOpenedState[node.Name] = true;
        }
        return result;
    }
}
