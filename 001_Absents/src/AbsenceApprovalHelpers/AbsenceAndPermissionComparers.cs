namespace AbsenceApprovalHelpers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Absents;
    using Microsoft.FSharp.Core;
    
    internal static class AbsenceAndPermissionComparers
    {
        /// <summary>
        /// Ordinal comparison ignores culture, and a null item sorts before any non-null text. A
        /// null left or right throws when _tag is read.
        /// </summary>
        internal static int CompareAbsenceErrors(AbsenceError left, AbsenceError right, Unit unitVar0)
        {
            int leftTag = left._tag;
            int rightTag = right._tag;
            if (leftTag == rightTag)
                switch (left.Tag)
                {
                    case 0:
                        return string.CompareOrdinal(((AbsenceError.Forbidden) left).item, ((AbsenceError.Forbidden) right).item);
                    case 1:
                        return string.CompareOrdinal(((AbsenceError.DomainRuleViolation) left).item, ((AbsenceError.DomainRuleViolation) right).item);
                    case 2:
                        return ((AbsenceError.WorkflowConfigurationProblem) left).item.CompareTo(((AbsenceError.WorkflowConfigurationProblem) right).item, LanguagePrimitives.GenericComparer);
                    case 3:
                        return string.CompareOrdinal(((AbsenceError.NotFound) left).item, ((AbsenceError.NotFound) right).item);
                    case 4:
                        return string.CompareOrdinal(((AbsenceError.InternalError) left).item, ((AbsenceError.InternalError) right).item);
                    default:
                        return string.CompareOrdinal(((AbsenceError.BadRequest) left).item, ((AbsenceError.BadRequest) right).item);
                }
            // Errors of different cases are ordered by tag number alone, so reordering the cases
            // of AbsenceError changes the sort order.
            return leftTag - rightTag;
        }
        
        /// <summary>
        /// Orders exactly like CompareAbsenceErrors, except that comp reaches only the
        /// WorkflowConfigurationProblem item. String items are always compared ordinally.
        /// </summary>
        internal static int CompareAbsenceErrorsWith(IComparer comp, AbsenceError left, AbsenceError right, Unit unitVar0)
        {
            int leftTag = left._tag;
            int rightTag = right._tag;
            if (leftTag == rightTag)
                switch (left.Tag)
                {
                    case 0:
                        return string.CompareOrdinal(((AbsenceError.Forbidden) left).item, ((AbsenceError.Forbidden) right).item);
                    case 1:
                        return string.CompareOrdinal(((AbsenceError.DomainRuleViolation) left).item, ((AbsenceError.DomainRuleViolation) right).item);
                    case 2:
                        return ((AbsenceError.WorkflowConfigurationProblem) left).item.CompareTo(((AbsenceError.WorkflowConfigurationProblem) right).item, comp);
                    case 3:
                        return string.CompareOrdinal(((AbsenceError.NotFound) left).item, ((AbsenceError.NotFound) right).item);
                    case 4:
                        return string.CompareOrdinal(((AbsenceError.InternalError) left).item, ((AbsenceError.InternalError) right).item);
                    default:
                        return string.CompareOrdinal(((AbsenceError.BadRequest) left).item, ((AbsenceError.BadRequest) right).item);
                }
            return leftTag - rightTag;
        }
        
        /// <summary>
        /// The case tag seeds each hash through (hash &lt;&lt; 6) + (hash &gt;&gt; 2), and a null
        /// item adds 0. String items use string.GetHashCode, which .NET randomizes per process, so
        /// these values must not be stored or compared across runs. Only the
        /// WorkflowConfigurationProblem item uses comp.
        /// </summary>
        internal static int GetAbsenceErrorHash(IEqualityComparer comp, AbsenceError error, Unit unitVar0)
        {
            int hash = 0;
            switch (error.Tag)
            {
                case 0:
                    hash = 0;
                    // Seed 0 adds nothing, so Forbidden with a null item hashes to the bare
                    // constant.
                    return -1640531527 + (((error as AbsenceError.Forbidden).item == (object) null ? 0 : ((error as AbsenceError.Forbidden).item.GetHashCode())) + ((hash << 6) + (hash >> 2)));
                case 1:
                    hash = 1;
                    // Seed 1 gives (1 << 6) + (1 >> 2) = 64 + 0 = 64, added to the item hash. The
                    // int sums may overflow and wrap around silently.
                    return -1640531527 + (((error as AbsenceError.DomainRuleViolation).item == (object) null ? 0 : ((error as AbsenceError.DomainRuleViolation).item.GetHashCode())) + ((hash << 6) + (hash >> 2)));
                case 2:
                    hash = 2;
                    return -1640531527 + ((((AbsenceError.WorkflowConfigurationProblem) error).item.GetHashCode(comp)) + ((hash << 6) + (hash >> 2)));
                case 3:
                    hash = 3;
                    return -1640531527 + (((error as AbsenceError.NotFound).item == (object) null ? 0 : ((error as AbsenceError.NotFound).item.GetHashCode())) + ((hash << 6) + (hash >> 2)));
                case 4:
                    hash = 4;
                    // Seed 4 gives 256 + 1 = 257, and the default seed 5 gives 320 + 1 = 321.
                    // Equal texts under different cases therefore usually get different hashes.
                    return -1640531527 + (((error as AbsenceError.InternalError).item == (object) null ? 0 : ((error as AbsenceError.InternalError).item.GetHashCode())) + ((hash << 6) + (hash >> 2)));
                default:
                    hash = 5;
                    return -1640531527 + (((error as AbsenceError.BadRequest).item == (object) null ? 0 : ((error as AbsenceError.BadRequest).item.GetHashCode())) + ((hash << 6) + (hash >> 2)));
            }
        }
        
        /// <summary>
        /// True only when the tags match and the items match. string.Equals is ordinal and treats
        /// two null items as equal. This must agree with GetAbsenceErrorHash so that equal errors
        /// hash alike.
        /// </summary>
        internal static bool AbsenceErrorsEqual(AbsenceError left, AbsenceError right, IEqualityComparer comp, Unit unitVar0)
        {
            int leftTag = left._tag;
            int rightTag = right._tag;
            return leftTag == rightTag ? (left.Tag == 0 ? string.Equals(((AbsenceError.Forbidden) left).item, ((AbsenceError.Forbidden) right).item) : (left.Tag == 1 ? string.Equals(((AbsenceError.DomainRuleViolation) left).item, ((AbsenceError.DomainRuleViolation) right).item) : (left.Tag == 2 ? ((AbsenceError.WorkflowConfigurationProblem) left).item.Equals((object) ((AbsenceError.WorkflowConfigurationProblem) right).item, comp) : (left.Tag == 3 ? string.Equals(((AbsenceError.NotFound) left).item, ((AbsenceError.NotFound) right).item) : (left.Tag == 4 ? string.Equals(((AbsenceError.InternalError) left).item, ((AbsenceError.InternalError) right).item) : string.Equals(((AbsenceError.BadRequest) left).item, ((AbsenceError.BadRequest) right).item)))))) : false;
        }
        
        /// <summary>
        /// Only tags 1, 2 and 4 compare their fields. Any other pair with the same tag counts as
        /// equal, and different tags order by tag number.
        /// </summary>
        internal static int CompareApprovalReasons(ApprovalAddedReason left, ApprovalAddedReason right, Unit unitVar0)
        {
            int leftTag = left._tag;
            int rightTag = right._tag;
            if (leftTag == rightTag)
                if (left.Tag == 1)
                    return ((ApprovalAddedReason.StaticalyDefinedByGroup) left).groupId.CompareTo(((ApprovalAddedReason.StaticalyDefinedByGroup) right).groupId, LanguagePrimitives.GenericComparer);
                else if (left.Tag == 2)
                {
                    ApprovalAddedReason.PersonHasRoleInProduction leftReason = (ApprovalAddedReason.PersonHasRoleInProduction) left;
                    ApprovalAddedReason.PersonHasRoleInProduction rightReason = (ApprovalAddedReason.PersonHasRoleInProduction) right;
                    // The production decides first. roleTypeId only breaks ties within the same
                    // production.
                    int productionComparison = leftReason.productionId.CompareTo(rightReason.productionId, LanguagePrimitives.GenericComparer);
                    if (productionComparison < 0)
                        return productionComparison;
                    else if (productionComparison > 0)
                        return productionComparison;
                    else
                        return leftReason.roleTypeId.CompareTo(rightReason.roleTypeId, LanguagePrimitives.GenericComparer);
                }
                else if (left.Tag == 4)
                    return ((ApprovalAddedReason.ManuallyAdded) left).addedBy.CompareTo(((ApprovalAddedReason.ManuallyAdded) right).addedBy, LanguagePrimitives.GenericComparer);
                else
                    return 0;
            return leftTag - rightTag;
        }
        
        internal static int CompareApprovalReasonsWith(IComparer comp, ApprovalAddedReason left, ApprovalAddedReason right, Unit unitVar0)
        {
            int leftTag = left._tag;
            int rightTag = right._tag;
            if (leftTag == rightTag)
                if (left.Tag == 1)
                    return ((ApprovalAddedReason.StaticalyDefinedByGroup) left).groupId.CompareTo(((ApprovalAddedReason.StaticalyDefinedByGroup) right).groupId, comp);
                else if (left.Tag == 2)
                {
                    ApprovalAddedReason.PersonHasRoleInProduction leftReason = (ApprovalAddedReason.PersonHasRoleInProduction) left;
                    ApprovalAddedReason.PersonHasRoleInProduction rightReason = (ApprovalAddedReason.PersonHasRoleInProduction) right;
                    int productionComparison = leftReason.productionId.CompareTo(rightReason.productionId, comp);
                    return productionComparison < 0 ? productionComparison : (productionComparison > 0 ? productionComparison : leftReason.roleTypeId.CompareTo(rightReason.roleTypeId, comp));
                }
                else if (left.Tag == 4)
                    return ((ApprovalAddedReason.ManuallyAdded) left).addedBy.CompareTo(((ApprovalAddedReason.ManuallyAdded) right).addedBy, comp);
                else
                    return 0;
            return leftTag - rightTag;
        }
        
        /// <summary>
        /// TimeOnly.FromDateTime keeps only the time of day. The date part and Kind of time are
        /// dropped, with no time zone conversion, so a time at 23:30 on any day is paired with date
        /// as 23:30.
        /// </summary>
        internal static Tuple<System.DateOnly, System.TimeOnly> ToDateOnlyAndTimeOnly(System.DateOnly date, System.DateTime time)
        {
            return new Tuple<System.DateOnly, System.TimeOnly>(date, System.TimeOnly.FromDateTime(time));
        }
        
#if ABSENTS_OLD_DTOS // comparers of an older ActivityDto/Permission shape (fields amc.., amm..) that nothing calls: left out on purpose
        /// <summary>
        /// Fields are folded in the fixed order amj to amc. Each step shifts the running hash
        /// before adding the next field, so changing the order changes every result. The first step
        /// starts from 0, and amc is added as a plain int.
        /// </summary>
        internal static int GetActivityDtoHash(IEqualityComparer comp, ActivityDto activity, Unit unitVar0)
        {
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IEnumerable<CastDto>>(comp, activity.amj) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((activity.ami == (object) null ? 0 : ((activity.ami as object).GetHashCode())) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((activity.amh == (object) null ? 0 : ((activity.amh as object).GetHashCode())) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTime>(comp, activity.amg) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTime>(comp, activity.amf) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateOnly>(comp, activity.ame) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((activity.amd == (object) null ? 0 : ((activity.amd as object).GetHashCode())) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (activity.amc + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        
        /// <summary>
        /// A null obj returns false, but a null activity throws. Fields are checked from amc to
        /// amj, and the first mismatch returns false. The two DateTime fields compare ticks only,
        /// ignoring Kind. The same fields feed GetActivityDtoHash, so both methods must change
        /// together.
        /// </summary>
        internal static bool ActivityDtoEquals(ActivityDto activity, ActivityDto obj, IEqualityComparer comp, Unit unitVar0)
        {
            return obj == (object) null ? false : activity.amc == obj.amc ? string.Equals(activity.amd, obj.amd) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.DateOnly>(comp, activity.ame, obj.ame) ? System.DateTime.Equals(activity.amf, obj.amf) ? System.DateTime.Equals(activity.amg, obj.amg) ? string.Equals(activity.amh, obj.amh) ? string.Equals(activity.ami, obj.ami) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IEnumerable<CastDto>>(comp, activity.amj, obj.amj) : false : false : false : false : false : false : false;
        }
        
        /// <summary>
        /// Lexicographic order over the five flags amm, amn, amo, amp, amq, where false sorts
        /// before true. A permission with amm false comes first whatever its other flags are.
        /// </summary>
        internal static int ComparePermissions(Permission permission, Permission obj, Unit unitVar0)
        {
            bool leftFlag1 = permission.amm;
            bool rightFlag1 = obj.amm;
            int c1 = leftFlag1.CompareTo(rightFlag1);
            if (c1 < 0)
                return c1;
            else if (c1 > 0)
                return c1;
            else
            {
                bool leftFlag2 = permission.amn;
                bool rightFlag2 = obj.amn;
                int c2 = leftFlag2.CompareTo(rightFlag2);
                if (c2 < 0)
                    return c2;
                else if (c2 > 0)
                    return c2;
                else
                {
                    bool leftFlag3 = permission.amo;
                    bool rightFlag3 = obj.amo;
                    int c3 = leftFlag3.CompareTo(rightFlag3);
                    if (c3 < 0)
                        return c3;
                    else if (c3 > 0)
                        return c3;
                    else
                    {
                        bool leftFlag4 = permission.amp;
                        bool rightFlag4 = obj.amp;
                        int c4 = leftFlag4.CompareTo(rightFlag4);
                        if (c4 < 0)
                            return c4;
                        else if (c4 > 0)
                            return c4;
                        else
                        {
                            bool leftFlag5 = permission.amq;
                            bool rightFlag5 = obj.amq;
                            int c5 = leftFlag5.CompareTo(rightFlag5);
                            if (c5 < 0)
                                return c5;
                            else if (c5 > 0)
                                return c5;
                            else
                                return 0;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same flag order and result as ComparePermissions. The last flag's comparison is returned
        /// directly.
        /// </summary>
        internal static int ComparePermissionFlags(Permission permission, Permission objTemp, Unit unitVar0)
        {
            bool leftFlag1 = permission.amm;
            bool rightFlag1 = objTemp.amm;
            int c1 = leftFlag1.CompareTo(rightFlag1);
            if (c1 < 0)
                return c1;
            else if (c1 > 0)
                return c1;
            else
            {
                bool leftFlag2 = permission.amn;
                bool rightFlag2 = objTemp.amn;
                int c2 = leftFlag2.CompareTo(rightFlag2);
                if (c2 < 0)
                    return c2;
                else if (c2 > 0)
                    return c2;
                else
                {
                    bool leftFlag3 = permission.amo;
                    bool rightFlag3 = objTemp.amo;
                    int c3 = leftFlag3.CompareTo(rightFlag3);
                    if (c3 < 0)
                        return c3;
                    else if (c3 > 0)
                        return c3;
                    else
                    {
                        bool leftFlag4 = permission.amp;
                        bool rightFlag4 = objTemp.amp;
                        int c4 = leftFlag4.CompareTo(rightFlag4);
                        if (c4 < 0)
                            return c4;
                        else if (c4 > 0)
                            return c4;
                        else
                        {
                            bool leftFlag5 = permission.amq;
                            bool rightFlag5 = objTemp.amq;
                            return leftFlag5.CompareTo(rightFlag5);
                        }
                    }
                }
            }
        }
#endif
        
        /// <summary>
        /// Forwards every call to Inner. A null Inner is accepted here and only throws when Invoke
        /// runs.
        /// </summary>
        [System.Serializable]
        internal sealed class DelegatingStringFunc : FSharpFunc<string, string>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, string> Inner;
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DelegatingStringFunc(FSharpFunc<string, string> inner

            ) : base()
            {
                this.Inner = inner;
            }
            
            public override string Invoke(string value)
            {
                return this.Inner.Invoke(value);
            }
        }
        
        /// <summary>
        /// Applies the first argument to Inner and wraps the returned function in a new
        /// DelegatingStringFunc, so each call allocates one wrapper.
        /// </summary>
        [System.Serializable]
        internal sealed class CurriedStringFunc : FSharpFunc<string, FSharpFunc<string, string>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, string>> Inner;
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal CurriedStringFunc(FSharpFunc<string, FSharpFunc<string, string>> inner

            ) : base()
            {
                this.Inner = inner;
            }
            
            public override FSharpFunc<string, string> Invoke(string value)
            {
                // The inner function must not return null, since the wrapper would then throw on
                // its first call.
                FSharpFunc<string, string> func = this.Inner.Invoke(value);
                return new AbsenceAndPermissionComparers.DelegatingStringFunc(func);
            }
        }
    }
}
