/*
 * Defines the generic tree shape used by the tree utilities: nodes with a value, a label, optional
 * props and children, plus optional initial checked and expanded states.
 */
using Jalbeno.DataClasses;

namespace Jalbeno.AppServer.Tree;

public record TreeInfo<T>(List<TreeNode<T>> Tree, List<string>? InitialCheckedState = null, Dictionary<string, bool> InitialExpandedState = null) where T : class;

public class TreeNode<T> where T : class
{
    public string Value { get; set; }
    public string Label { get; set; }

    public T? NodeProps { get; set; }
    public List<TreeNode<T>> Children { get; set; }

    [Obsolete(
        "Prune Condition will be removed. Do not use it anymore. If you want a node to be pruned supply a condition via the PruneTree Utility")]
    public bool? PruneCondition { get; set; }

    public bool PreOpened { get; set; }
}
