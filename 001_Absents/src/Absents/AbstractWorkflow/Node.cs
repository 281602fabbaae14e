/*
 * Holds one node of a running workflow as an immutable record that compares, hashes and tests
 * equality over all six fields in declaration order. A change of status yields a new node through
 * WithStatus rather than altering this one. The same fields answer both the INode and the
 * IWorkflowNode interfaces.
 */
using System;
using System.Collections;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;

namespace Absents;

public static partial class AbstractWorkflow
{
    /// <summary>
    /// A node of a running workflow. A node that can be skipped (Include true) hands on as soon as it is activated;
    /// any other node stays active until it is completed.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Node : INode, IWorkflowNode, IEquatable<Node>, IStructuralEquatable, IComparable<Node>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Stores the values as given, with no checks; a null option stands for None, as F#
        /// represents it.
        /// </summary>
        public Node(NodeId nodeId, FSharpOption<string> name, FSharpOption<string> description, XYPosition position, WorkflowNodeStatus status, Skippable<bool> canBeSkipped)
        {
            this.nodeId = nodeId;
            this.name = name;
            this.description = description;
            this.position = position;
            this.status = status;
            this.canBeSkipped = canBeSkipped;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)] public NodeId nodeId { get; }
        [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpOption<string> name { get; }
        [CompilationMapping(SourceConstructFlags.Field, 2)] public FSharpOption<string> description { get; }
        [CompilationMapping(SourceConstructFlags.Field, 3)] public XYPosition position { get; }
        [CompilationMapping(SourceConstructFlags.Field, 4)] public WorkflowNodeStatus status { get; }
        [CompilationMapping(SourceConstructFlags.Field, 5)] public Skippable<bool> canBeSkipped { get; }

        NodeId INode.NodeId => nodeId;
        FSharpOption<string> INode.Name => name;
        FSharpOption<string> INode.Description => description;
        XYPosition INode.Position => position;
        NodeId IWorkflowNode.NodeId => nodeId;
        WorkflowNodeStatus IWorkflowNode.Status => status;

        public bool SkipsItself => Skippable.defaultValue(false, canBeSkipped);

        /// <summary>
        /// Copies every field but status, so the node keeps its id, position and skippable setting.
        /// </summary>
        public Node WithStatus(WorkflowNodeStatus newStatus) => new(nodeId, name, description, position, newStatus, canBeSkipped);

        /// <summary>
        /// This order sets comparison precedence: nodeId decides first, so a status difference only
        /// matters between nodes with the same id, name, description and position.
        /// </summary>
        private object[] Fields => new object[] { nodeId, name, description, position, status, canBeSkipped };
        public override string ToString() => $"Node {nodeId} {status}";
        /// <summary>
        /// A null other node returns 1, so every node compares greater than null.
        /// </summary>
        public int CompareTo(Node obj) => obj == null ? 1 : Structural.Compare(Fields, obj.Fields);
        public int CompareTo(object obj) => CompareTo((Node)obj);
        public int CompareTo(object obj, IComparer comp) => obj == null ? 1 : Structural.Compare(Fields, ((Node)obj).Fields, comp);
        public int GetHashCode(IEqualityComparer comp) => Structural.Hash(Fields, comp);
        public override int GetHashCode() => Structural.Hash(Fields);
        /// <summary>
        /// Two nodes with the same id but different statuses are not equal.
        /// </summary>
        public bool Equals(Node obj) => obj != null && Structural.Equal(Fields, obj.Fields);
        public bool Equals(object obj, IEqualityComparer comp) => obj is Node n && Structural.Equal(Fields, n.Fields, comp);
        public override bool Equals(object obj) => Equals(obj as Node);
    }
}
