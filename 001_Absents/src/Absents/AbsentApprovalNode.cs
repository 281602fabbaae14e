using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Absents.AbstractWorkflow;

namespace Absents;

/// <summary>A node of a running leave request: its id, what it is, when it was added and the configuration node it came from.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AbsentApprovalNode : INode, IEquatable<AbsentApprovalNode>, IStructuralEquatable
{
    public AbsentApprovalNode(NodeId id, AbsentApprovalNodeDetails details, DateTimeOffset createdAt, FSharpOption<NodeId> configNodeId)
    {
        this.id = id; this.details = details; this.createdAt = createdAt; ConfigNodeId = configNodeId;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)] public NodeId id { get; }
    [CompilationMapping(SourceConstructFlags.Field, 1)] public AbsentApprovalNodeDetails details { get; }
    [CompilationMapping(SourceConstructFlags.Field, 2)] public DateTimeOffset createdAt { get; }
    /// <summary>The configuration node it was made from; none for a node added to the request by hand.</summary>
    [CompilationMapping(SourceConstructFlags.Field, 3)] public FSharpOption<NodeId> ConfigNodeId { get; }

    public NodeId NodeId => id;
    public AbsentApprovalNodeDetails Details => details;
    FSharpOption<string> INode.Name => null;
    FSharpOption<string> INode.Description => null;
    XYPosition INode.Position => XYPositionModule.zero;

    private object[] Fields => new object[] { id, details, createdAt, ConfigNodeId };
    public int GetHashCode(IEqualityComparer comp) => Structural.Hash(Fields, comp);
    public override int GetHashCode() => Structural.Hash(Fields);
    public bool Equals(AbsentApprovalNode obj) => obj != null && Structural.Equal(Fields, obj.Fields);
    public bool Equals(object obj, IEqualityComparer comp) => obj is AbsentApprovalNode n && Structural.Equal(Fields, n.Fields, comp);
    public override bool Equals(object obj) => Equals(obj as AbsentApprovalNode);
}
