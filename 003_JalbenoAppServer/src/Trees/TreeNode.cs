/*
 * Defines a generic tree node with a value, a label, typed props and an optional list of children.
 */
using System.Collections.Generic;

namespace Jalbeno.AppServer.Trees;

public class TreeNode<T> where T : class
{
    public string Value { get; set; }
    public string Label { get; set; }
    public T NodeProps { get; set; }
    public List<TreeNode<T>> Children { get; set; }
}
