/*
 * Holds one approval step whose approvers are a fixed list of users, together with an optional
 * label and two optional Skippable settings. The values never change after construction. A
 * four-field tuple drives equality and hashing, while ordering goes to the shared workflow
 * comparers in AbsenceApprovalHelpers.
 */
using System;
using System.Collections;
using System.Text.Json.Serialization;
using Absents;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Jalbeno.Absences.Config;

/// <summary>An approval node of a configuration: its label, the users who approve, whether the approver may still change a decision and whether a rejection is final.</summary>
[Serializable]
public sealed class StaticApprovalStep : IEquatable<StaticApprovalStep>, IStructuralEquatable, IComparable<StaticApprovalStep>, IComparable, IStructuralComparable
{
    internal readonly FSharpOption<string> label;
    /// <summary>
    /// List order counts: the same users listed in a different order make an unequal step.
    /// </summary>
    internal readonly FSharpList<UserId> userIds;
    internal readonly Skippable<bool> firstFlag;
    internal readonly Skippable<bool> secondFlag;

    public StaticApprovalStep(FSharpOption<string> label, FSharpList<UserId> userIds, Skippable<bool> canImmediatelyChangeDecision, Skippable<bool> rejectionIsFinal)
    {
        this.label = label; this.userIds = userIds; firstFlag = canImmediatelyChangeDecision; secondFlag = rejectionIsFinal;
    }

    public FSharpOption<string> Label => label;
    public FSharpList<UserId> UserIds => userIds;
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)] // Skip (the default) is left out and read back as Skip
    public Skippable<bool> CanImmediatelyChangeDecision => firstFlag;
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public Skippable<bool> RejectionIsFinal => secondFlag;

    /// <summary>
    /// Recreated on every call. It bundles the label, users and both flags in a fixed order, so
    /// structural comparison of the tuple covers every field.
    /// </summary>
    private Tuple<FSharpOption<string>, FSharpList<UserId>, Skippable<bool>, Skippable<bool>> Key => Tuple.Create(label, userIds, firstFlag, secondFlag);

    /// <summary>
    /// Both ordering overloads rely on helper comparers rather than Key. The object overload passes
    /// the raw object and its typed cast, which is null when the object is some other type.
    /// </summary>
    public int CompareTo(StaticApprovalStep obj) => AbsenceApprovalHelpers.WorkflowComparers.CompareStaticApprovalSteps(this, obj, null);
    public int CompareTo(object obj) => CompareTo((StaticApprovalStep)obj);
    public int CompareTo(object obj, IComparer comp) => AbsenceApprovalHelpers.WorkflowComparers.CompareStaticApprovalStepsWithComparer(comp, this, obj, obj as StaticApprovalStep, null);
    /// <summary>
    /// A null argument returns false before Key is built for it.
    /// </summary>
    public bool Equals(StaticApprovalStep obj) => obj != null && ((IStructuralEquatable)Key).Equals(obj.Key, LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(object obj, IEqualityComparer comp) => obj is StaticApprovalStep o && ((IStructuralEquatable)Key).Equals(o.Key, comp);
    public override bool Equals(object obj) => Equals(obj as StaticApprovalStep);
    public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)Key).GetHashCode(comp);
    /// <summary>
    /// Shares the generic comparer with the typed Equals, keeping the hash consistent with
    /// equality.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
}
