/*
 * Holds one approval step whose approvers are chosen by production role type id, together with an
 * optional label and two optional settings kept as Skippable values. All four values are fixed at
 * construction. Equality and hashing compare them as a single tuple, while ordering is handed to
 * the shared workflow comparers in AbsenceApprovalHelpers.
 */
using System;
using System.Collections;
using System.Text.Json.Serialization;
using Absents;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Jalbeno.Absences.Config;

/// <summary>An approval node of a configuration: its label, the production role types whose holders approve, whether the approver may still change a decision and whether a rejection is final.</summary>
[Serializable]
public sealed class ProductionRoleApprovalStep : IEquatable<ProductionRoleApprovalStep>, IStructuralEquatable, IComparable<ProductionRoleApprovalStep>, IComparable, IStructuralComparable
{
    /// <summary>
    /// These fields are internal and readonly, so a step keeps its values after construction and
    /// its hash stays stable while it is used as a key.
    /// </summary>
    internal readonly FSharpOption<string> label;
    internal readonly FSharpList<int> roleTypeIds;
    internal readonly Skippable<bool> firstFlag;
    internal readonly Skippable<bool> secondFlag;

    public ProductionRoleApprovalStep(FSharpOption<string> label, FSharpList<int> roleTypeIds, Skippable<bool> canImmediatelyChangeDecision, Skippable<bool> rejectionIsFinal)
    {
        this.label = label; this.roleTypeIds = roleTypeIds; firstFlag = canImmediatelyChangeDecision; secondFlag = rejectionIsFinal;
    }

    public FSharpOption<string> Label => label;
    public FSharpList<int> RoleTypeIds => roleTypeIds;
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)] // Skip (the default) is left out and read back as Skip
    public Skippable<bool> CanImmediatelyChangeDecision => firstFlag;
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public Skippable<bool> RejectionIsFinal => secondFlag;

    /// <summary>
    /// Builds a new tuple of the four fields in declaration order on each access. Its structural
    /// equality and hashing go element by element, so steps with the same label, the same role type
    /// ids in the same order and the same flags are equal.
    /// </summary>
    private Tuple<FSharpOption<string>, FSharpList<int>, Skippable<bool>, Skippable<bool>> Key => Tuple.Create(label, roleTypeIds, firstFlag, secondFlag);

    /// <summary>
    /// Ordering does not use Key. The typed overload and the comparer overload both delegate to
    /// helper comparers, passing a null final argument.
    /// </summary>
    public int CompareTo(ProductionRoleApprovalStep obj) => AbsenceApprovalHelpers.WorkflowComparers.CompareProductionRoleApprovalSteps(this, obj, null);
    public int CompareTo(object obj) => CompareTo((ProductionRoleApprovalStep)obj);
    public int CompareTo(object obj, IComparer comp) => AbsenceApprovalHelpers.WorkflowComparers.CompareProductionRoleApprovalStepsWithComparer(comp, this, obj, obj as ProductionRoleApprovalStep, null);
    public bool Equals(ProductionRoleApprovalStep obj) => obj != null && ((IStructuralEquatable)Key).Equals(obj.Key, LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// A null or differently typed object fails the pattern and yields false. The caller's comparer
    /// is passed down to every tuple element.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is ProductionRoleApprovalStep o && ((IStructuralEquatable)Key).Equals(o.Key, comp);
    public override bool Equals(object obj) => Equals(obj as ProductionRoleApprovalStep);
    public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)Key).GetHashCode(comp);
    /// <summary>
    /// Uses the same generic comparer as the typed Equals, so steps that are equal also hash alike.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
}
