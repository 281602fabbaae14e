/*
 * Holds one node of a configuration graph with five immutable fields. Equality and hashing cover
 * all five fields through a tuple key. Ordering goes to WorkflowComparers. The INode view exposes
 * only the id and the label.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using static Absents.AbstractWorkflow;

namespace Jalbeno.Absences.Config;

/// <summary>A node of an approval configuration graph: id, optional label and description, its details and its place in the editor.</summary>
[Serializable]
public sealed class GraphNode<T> : IEquatable<GraphNode<T>>, IStructuralEquatable, IComparable<GraphNode<T>>, IComparable, IStructuralComparable, INode
{
    /// <summary>
    /// Only the constructor sets these fields, so the Key and the hash of a node never change after
    /// it is built.
    /// </summary>
    internal readonly NodeId id;
    internal readonly FSharpOption<string> label;
    internal readonly FSharpOption<string> description;
    internal readonly T details;
    internal readonly XYPosition position;

    public GraphNode(NodeId id, FSharpOption<string> label, FSharpOption<string> description, T details, XYPosition position)
    {
        this.id = id; this.label = label; this.description = description; this.details = details; this.position = position;
    }

    public NodeId Id => id;
    public FSharpOption<string> Label => label;
    public FSharpOption<string> Description => description;
    public T Details => details;
    public XYPosition Position => position;

    /// <summary>
    /// Explicit, so the interface's Name reads the label, which may be None.
    /// </summary>
    NodeId INode.NodeId => id;
    FSharpOption<string> INode.Name => label;

    /// <summary>
    /// Includes the editor position, so two nodes that differ only in where they are drawn are not
    /// equal and usually hash apart.
    /// </summary>
    private Tuple<NodeId, FSharpOption<string>, FSharpOption<string>, T, XYPosition> Key => Tuple.Create(id, label, description, details, position);

    /// <summary>
    /// A null node sorts first; any other node goes to the shared graph-node comparison.
    /// </summary>
    public int CompareTo(GraphNode<T> obj) => obj == null ? 1 : AbsenceApprovalHelpers.WorkflowComparers.CompareGraphNodes(this, obj, null);
    public int CompareTo(object obj) => CompareTo((GraphNode<T>)obj);
    /// <summary>
    /// Anything that is not a GraphNode of the same T, null included, sorts first (answers 1).
    /// Otherwise the caller's comparer is passed through.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => obj is GraphNode<T> o ? AbsenceApprovalHelpers.WorkflowComparers.CompareGraphNodesWithComparer(comp, this, o, null) : 1;
    /// <summary>
    /// Uses F#'s generic equality comparer, so options, details and position are compared
    /// structurally rather than by reference.
    /// </summary>
    public bool Equals(GraphNode<T> obj) => obj != null && ((IStructuralEquatable)Key).Equals(obj.Key, LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(object obj, IEqualityComparer comp) => obj is GraphNode<T> o && ((IStructuralEquatable)Key).Equals(o.Key, comp);
    public override bool Equals(object obj) => Equals(obj as GraphNode<T>);
    public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)Key).GetHashCode(comp);
    /// <summary>
    /// Hashes with the same comparer that Equals uses, so equal nodes give equal hashes.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
}
