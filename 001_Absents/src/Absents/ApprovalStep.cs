using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Text.Json.Serialization;

namespace Absents;

/// <summary>
/// An approval node of a running request: the users who approve (and the persons who will once their user is known),
/// the note for them, whether a decision may still change the final result, whether a rejection ends the request, and the step's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ApprovalStep : IEquatable<ApprovalStep>, IStructuralEquatable
{
    public ApprovalStep(FSharpList<Approval> approvals, FSharpOption<string> noteForApprovers, FSharpList<Tuple<PersonId, ApprovalAddedReason>> reviewers,
        Skippable<bool> canImmediatelyChangeDecision, Skippable<bool> rejectionIsFinal, ApprovalResult result)
    {
        this.approvals = approvals; this.noteForApprovers = noteForApprovers; this.reviewers = reviewers;
        this.canImmediatelyChangeDecision = canImmediatelyChangeDecision; this.rejectionIsFinal = rejectionIsFinal; this.result = result;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)] public FSharpList<Approval> approvals { get; }
    [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpOption<string> noteForApprovers { get; }
    [CompilationMapping(SourceConstructFlags.Field, 2)] public FSharpList<Tuple<PersonId, ApprovalAddedReason>> reviewers { get; }
    [CompilationMapping(SourceConstructFlags.Field, 3)] public Skippable<bool> canImmediatelyChangeDecision { get; }
    [CompilationMapping(SourceConstructFlags.Field, 4)] public Skippable<bool> rejectionIsFinal { get; }
    [CompilationMapping(SourceConstructFlags.Field, 5)] public ApprovalResult result { get; }

    private object[] Fields => new object[] { approvals, noteForApprovers, reviewers, canImmediatelyChangeDecision, rejectionIsFinal, result };
    public int GetHashCode(IEqualityComparer comp) => Structural.Hash(Fields, comp);
    public override int GetHashCode() => Structural.Hash(Fields);
    public bool Equals(ApprovalStep obj) => obj != null && Structural.Equal(Fields, obj.Fields);
    public bool Equals(object obj, IEqualityComparer comp) => obj is ApprovalStep s && Structural.Equal(Fields, s.Fields, comp);
    public override bool Equals(object obj) => Equals(obj as ApprovalStep);
}
