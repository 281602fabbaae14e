/*
 * Defines the commands a client can send about leave requests as a closed union built like the
 * event union: sealed case classes with integer tags, payloads in Item fields, and equality
 * through Tag plus Fields. CaseName and ToString look the name up in a static array indexed by
 * Tag, so that array, Tags and the case order must match. RequestId gives one way to find the
 * target request without matching on each case.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Absents.AbstractWorkflow;

namespace Absents;

/// <summary>A command on leave requests as the client sends it (AbsentApprovalApi.handleAbsentCommandRequest); a new request, or an action on the request with the given id.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class AbsentApprovalCommand : IEquatable<AbsentApprovalCommand>, IStructuralEquatable
{
    /// <summary>
    /// Values 0 to 5 also index names, so a new case needs its name at the same position there.
    /// </summary>
    public static class Tags
    {
        public const int RequestApproval = 0;
        public const int Review = 1;
        public const int Cancel = 2;
        public const int AddApprovers = 3;
        public const int RemoveApprover = 4;
        public const int ResolvePersonUser = 5;
    }

    /// <summary>
    /// Indexed by Tag, e.g. Tag 3 gives "AddApprovers"; the order must follow Tags exactly.
    /// </summary>
    private static readonly string[] names = { "RequestApproval", "Review", "Cancel", "AddApprovers", "RemoveApprover", "ResolvePersonUser" };

    /// <summary>
    /// Keeps other assemblies from deriving cases, so the six classes below are the whole union.
    /// </summary>
    internal AbsentApprovalCommand() { }

    public abstract int Tag { get; }
    internal abstract object[] Fields { get; }
    /// <summary>
    /// Throws IndexOutOfRangeException if a Tag ever falls outside 0 to 5.
    /// </summary>
    public string CaseName() => names[Tag];
    /// <summary>
    /// Only this case has an Is property; the others are told apart by type or Tag.
    /// </summary>
    public bool IsRequestApproval => Tag == Tags.RequestApproval;

    /// <summary>The id of the request the command acts on; none for a new request (and for ResolvePersonUser, whose caller names the request).</summary>
    public FSharpOption<int> RequestId => this switch
    {
        Review r => r.Item1,
        Cancel c => c.Item1,
        AddApprovers a => a.Item1,
        RemoveApprover r => r.Item1,
        _ => null
    };

    /// <summary>
    /// Inside this class the name Review means the case class, which is why the review value is
    /// written Absents.Review.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static AbsentApprovalCommand NewRequestApproval(RequestAbsentApproval item) => new RequestApproval(item);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AbsentApprovalCommand NewReview(int item1, NodeId item2, Absents.Review item3) => new Review(item1, item2, item3);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static AbsentApprovalCommand NewCancel(int item1, FSharpOption<string> item2) => new Cancel(item1, item2);
    /// <summary>
    /// Item3 and Item5 are both bool and are told apart only by position, so callers must keep the
    /// order of the class summary.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static AbsentApprovalCommand NewAddApprovers(int item1, FSharpList<UserId> item2, bool item3, FSharpOption<string> item4, bool item5) => new AddApprovers(item1, item2, item3, item4, item5);
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static AbsentApprovalCommand NewRemoveApprover(int item1, NodeId item2, UserId item3) => new RemoveApprover(item1, item2, item3);
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static AbsentApprovalCommand NewResolvePersonUser(PersonId item1, UserId item2) => new ResolvePersonUser(item1, item2);

    [Serializable]
    public sealed class RequestApproval : AbsentApprovalCommand
    {
        /// <summary>
        /// Carries everything for a new request; RequestId returns none for it.
        /// </summary>
        internal RequestApproval(RequestAbsentApproval item) => Item = item;
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)] public RequestAbsentApproval Item { get; }
        public override int Tag => Tags.RequestApproval;
        internal override object[] Fields => new object[] { Item };
    }

    /// <summary>The approver's decision on one approval node of the request.</summary>
    [Serializable]
    public sealed class Review : AbsentApprovalCommand
    {
        internal Review(int item1, NodeId item2, Absents.Review item3) { Item1 = item1; Item2 = item2; Item3 = item3; }
        /// <summary>
        /// Item1 is the request id that RequestId returns, Item2 the node being reviewed.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)] public int Item1 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)] public NodeId Item2 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 1, 2)] public Absents.Review Item3 { get; }
        public override int Tag => Tags.Review;
        internal override object[] Fields => new object[] { Item1, Item2, Item3 };
    }

    [Serializable]
    public sealed class Cancel : AbsentApprovalCommand
    {
        /// <summary>
        /// Item1 is the request id; Item2 is null (F# None) when no note is given, and becomes the
        /// note of WorkflowCanceled.
        /// </summary>
        internal Cancel(int item1, FSharpOption<string> item2) { Item1 = item1; Item2 = item2; }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)] public int Item1 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)] public FSharpOption<string> Item2 { get; }
        public override int Tag => Tags.Cancel;
        internal override object[] Fields => new object[] { Item1, Item2 };
    }

    /// <summary>Adds an approval node with the given users (rejection is final, note for them, may change the final decision).</summary>
    [Serializable]
    public sealed class AddApprovers : AbsentApprovalCommand
    {
        internal AddApprovers(int item1, FSharpList<UserId> item2, bool item3, FSharpOption<string> item4, bool item5) { Item1 = item1; Item2 = item2; Item3 = item3; Item4 = item4; Item5 = item5; }
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)] public int Item1 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 3, 1)] public FSharpList<UserId> Item2 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 3, 2)] public bool Item3 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 3, 3)] public FSharpOption<string> Item4 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 3, 4)] public bool Item5 { get; }
        public override int Tag => Tags.AddApprovers;
        internal override object[] Fields => new object[] { Item1, Item2, Item3, Item4, Item5 };
    }

    [Serializable]
    public sealed class RemoveApprover : AbsentApprovalCommand
    {
        /// <summary>
        /// Item1 is the request id, Item2 the node and Item3 the approver to take off; the
        /// ApprovalRemoved event carries the same user and node.
        /// </summary>
        internal RemoveApprover(int item1, NodeId item2, UserId item3) { Item1 = item1; Item2 = item2; Item3 = item3; }
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)] public int Item1 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 4, 1)] public NodeId Item2 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 4, 2)] public UserId Item3 { get; }
        public override int Tag => Tags.RemoveApprover;
        internal override object[] Fields => new object[] { Item1, Item2, Item3 };
    }

    [Serializable]
    public sealed class ResolvePersonUser : AbsentApprovalCommand
    {
        /// <summary>
        /// Names the person and user but no request, so RequestId returns none and the target must
        /// come from elsewhere.
        /// </summary>
        internal ResolvePersonUser(PersonId item1, UserId item2) { Item1 = item1; Item2 = item2; }
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)] public PersonId Item1 { get; }
        [CompilationMapping(SourceConstructFlags.Field, 5, 1)] public UserId Item2 { get; }
        public override int Tag => Tags.ResolvePersonUser;
        internal override object[] Fields => new object[] { Item1, Item2 };
    }

    /// <summary>
    /// Gives the case name from names, e.g. "Cancel"; the payload is not shown.
    /// </summary>
    public override string ToString() => CaseName();
    /// <summary>
    /// As in the event union, Tag is added to the field hash so cases with equal payloads usually
    /// hash apart.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => Structural.Hash(Fields, comp) + Tag;
    public override int GetHashCode() => Structural.Hash(Fields) + Tag;
    /// <summary>
    /// Tag is compared first, so two cases are never equal even when their Fields arrays match.
    /// </summary>
    public bool Equals(AbsentApprovalCommand obj) => obj != null && Tag == obj.Tag && Structural.Equal(Fields, obj.Fields);
    public bool Equals(object obj, IEqualityComparer comp) => obj is AbsentApprovalCommand c && Tag == c.Tag && Structural.Equal(Fields, c.Fields, comp);
    public override bool Equals(object obj) => Equals(obj as AbsentApprovalCommand);
}
