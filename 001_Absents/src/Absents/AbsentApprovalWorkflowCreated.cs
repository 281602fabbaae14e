/*
 * Holds the data of a leave request's creation event as an immutable record of nine values, with
 * equality and hashing taken over all of them in a fixed field order.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Absents.AbstractWorkflow;

namespace Absents;

/// <summary>The first event of a leave request: the reason, who asked for whom, the days, the approval graph, the note and the configuration it came from.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AbsentApprovalWorkflowCreated : IEquatable<AbsentApprovalWorkflowCreated>, IStructuralEquatable
{
    /// <summary>
    /// Stores every argument as given, without checks; the lists and the option are kept as the
    /// same references.
    /// </summary>
    public AbsentApprovalWorkflowCreated(int id, ShiftTypeId absentTypeId, UserId createdByUserId, PersonId createdForPersonId, Period period,
        FSharpList<AbsentApprovalNode> nodes, FSharpList<Edge> edges, FSharpOption<string> description, FSharpList<int> processParameters)
    {
        this.id = id; this.absentTypeId = absentTypeId; this.createdByUserId = createdByUserId; this.createdForPersonId = createdForPersonId;
        this.period = period; this.nodes = nodes; this.edges = edges; this.description = description; this.processParameters = processParameters;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)] public int id { get; }
    [CompilationMapping(SourceConstructFlags.Field, 1)] public ShiftTypeId absentTypeId { get; }
    [CompilationMapping(SourceConstructFlags.Field, 2)] public UserId createdByUserId { get; }
    [CompilationMapping(SourceConstructFlags.Field, 3)] public PersonId createdForPersonId { get; }
    [CompilationMapping(SourceConstructFlags.Field, 4)] public Period period { get; }
    [CompilationMapping(SourceConstructFlags.Field, 5)] public FSharpList<AbsentApprovalNode> nodes { get; }
    [CompilationMapping(SourceConstructFlags.Field, 6)] public FSharpList<Edge> edges { get; }
    /// <summary>
    /// None when the request has no note. FSharpOption represents None as null, so a null here
    /// means there is no note.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 7)] public FSharpOption<string> description { get; }
    /// <summary>The ids of the configurations the request was made from.</summary>
    [CompilationMapping(SourceConstructFlags.Field, 8)] public FSharpList<int> processParameters { get; }

    /// <summary>
    /// Builds a fresh array on each call, and its order fixes how the fields feed the hash. A new
    /// field must be added here, or Equals and GetHashCode ignore it.
    /// </summary>
    private object[] Fields => new object[] { id, absentTypeId, createdByUserId, createdForPersonId, period, nodes, edges, description, processParameters };
    public int GetHashCode(IEqualityComparer comp) => Structural.Hash(Fields, comp);
    public override int GetHashCode() => Structural.Hash(Fields);
    public bool Equals(AbsentApprovalWorkflowCreated obj) => obj != null && Structural.Equal(Fields, obj.Fields);
    /// <summary>
    /// Compares the two field arrays pairwise using comp; an object of any other type, or null,
    /// yields false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is AbsentApprovalWorkflowCreated c && Structural.Equal(Fields, c.Fields, comp);
    public override bool Equals(object obj) => Equals(obj as AbsentApprovalWorkflowCreated);
}
