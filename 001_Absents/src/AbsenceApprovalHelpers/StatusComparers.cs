/*
 * Supplies ordering, hashing and equality for approval records, plus small function objects for
 * list queries over approver statuses. The approver comparers walk a fixed chain of fields and
 * stop at the first that differs. The person-status hash and the comparer-based equality cover the
 * same set of fields. That keeps records that compare equal under one comparer on the same hash.
 * The nested function classes are plugged into F# list operations: ContainsApproverStatus wraps
 * one around a target status and passes it to ListModule.Exists.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Absents;

namespace AbsenceApprovalHelpers {
    static class StatusComparers {
        /// <summary>
        /// Orders two approvers by NodeId, then Order, then Comment, then Status, stopping at the
        /// first field that differs. A positive n is a result already decided by the caller and is
        /// returned unchanged.
        /// </summary>
        internal static int CompareLeaveRequestApprovers(LeaveRequestApprover @this, LeaveRequestApprover obj, int n, Unit unitVar) {
            if (n > 0) {
                return n;
            }
            // NodeId is compared through the F# generic comparer. Only a non-zero result ends the
            // chain; a tie falls through to Order.
            int result = @this.NodeId.CompareTo(obj.NodeId, LanguagePrimitives.GenericComparer);
            if (result != 0) {
                return result;
            }
            // Yields -1, 0 or 1 without subtracting the values, so large Order values cannot
            // overflow. Example: Order 3 against 5 gives 0 - 1 = -1.
            result = (@this.Order > obj.Order ? 1 : 0) - (@this.Order < obj.Order ? 1 : 0);
            if (result != 0) {
                return result;
            }
            // Comment is an optional string. The F# generic comparison orders both the absent case
            // and the string text.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.Comment, obj.Comment);
            if (result != 0) {
                return result;
            }
            return (@this.Status > obj.Status ? 1 : 0) - (@this.Status < obj.Status ? 1 : 0);
        }

        /// <summary>
        /// Follows the same field chain and tie rules as CompareLeaveRequestApprovers. NodeId and
        /// Comment are compared with the caller's comparer instead of the generic one, so both
        /// methods agree when comp is the generic comparer.
        /// </summary>
        internal static int CompareLeaveRequestApproversWithComparer(IComparer comp, LeaveRequestApprover @this, LeaveRequestApprover objTemp, int n, Unit unitVar) {
            if (n > 0) {
                return n;
            }
            int result = @this.NodeId.CompareTo(objTemp.NodeId, comp);
            if (result != 0) {
                return result;
            }
            result = (@this.Order > objTemp.Order ? 1 : 0) - (@this.Order < objTemp.Order ? 1 : 0);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.Comment, objTemp.Comment);
            if (result != 0) {
                return result;
            }
            return (@this.Status > objTemp.Status ? 1 : 0) - (@this.Status < objTemp.Status ? 1 : 0);
        }

        /// <summary>
        /// Folds seventeen fields into one int, starting from 0. These are exactly the fields that
        /// PersonStatusEqualsWithComparer checks, so equal records hash the same.
        /// </summary>
        internal static int GetPersonStatusHashCode(IEqualityComparer comp, PersonStatus @this, Unit unitVar) {
            int hash = 0;
            void Mix(int value) {
                // Each step adds a constant, the new value, the old hash shifted left by 6 and the
                // old hash shifted right by 2. Field order therefore changes the result. Example:
                // from hash 0, value 5 gives -1640531527 + 5 = -1640531522.
                hash = -1640531527 + (value + ((hash << 6) + (hash >> 2)));
            }
            Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTime>(comp, @this.UpdatedAt));
            Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTime>(comp, @this.CreatedAt));
            Mix(@this.IsCancelled ? 1 : 0);
            Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ICollection<LeaveRequestApprover>>(comp, @this.Approvers));
            Mix(@this.Version);
            Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, @this.PreviousId));
            Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, @this.ReferenceId));
            Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateOnly?>(comp, @this.DecidedOn));
            Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double?>(comp, @this.Hours));
            Mix((int)@this.LeaveType);
            Mix(@this.PersonId);
            Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.TimeOnly?>(comp, @this.EndTime));
            Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.TimeOnly?>(comp, @this.StartTime));
            Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateOnly>(comp, @this.EndDate));
            Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateOnly>(comp, @this.StartDate));
            // A null Title contributes 0 rather than calling GetHashCode on null.
            Mix(@this.Title == null ? 0 : @this.Title.GetHashCode());
            Mix(@this.Id);
            return hash;
        }

        /// <summary>
        /// Checks the nine fields shared with PersonStatusEqualsDefault and returns false at the
        /// first mismatch. The Approvers collection is compared through the supplied comparer.
        /// CreatedAt and UpdatedAt use DateTime.Equals.
        /// </summary>
        internal static bool PersonStatusEqualsCore(PersonStatus @this, PersonStatus obj, IEqualityComparer comp, Unit unitVar) {
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<double?>(comp, @this.Hours, obj.Hours)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.DateOnly?>(comp, @this.DecidedOn, obj.DecidedOn)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int?>(comp, @this.ReferenceId, obj.ReferenceId)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int?>(comp, @this.PreviousId, obj.PreviousId)
                && @this.Version == obj.Version
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ICollection<LeaveRequestApprover>>(comp, @this.Approvers, obj.Approvers)
                && @this.IsCancelled == obj.IsCancelled
                && System.DateTime.Equals(@this.CreatedAt, obj.CreatedAt)
                && System.DateTime.Equals(@this.UpdatedAt, obj.UpdatedAt);
        }

        /// <summary>
        /// Checks identity and scheduling fields first: Id, Title, dates, times, PersonId and
        /// LeaveType. Only then does it run PersonStatusEqualsCore. string.Equals treats two null
        /// titles as equal.
        /// </summary>
        internal static bool PersonStatusEqualsWithComparer(PersonStatus @this, PersonStatus obj, IEqualityComparer comp, Unit unitVar) {
            return @this.Id == obj.Id
                && string.Equals(@this.Title, obj.Title)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.DateOnly>(comp, @this.StartDate, obj.StartDate)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.DateOnly>(comp, @this.EndDate, obj.EndDate)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.TimeOnly?>(comp, @this.StartTime, obj.StartTime)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.TimeOnly?>(comp, @this.EndTime, obj.EndTime)
                && @this.PersonId == obj.PersonId
                && @this.LeaveType == obj.LeaveType
                && PersonStatusEqualsCore(@this, obj, comp, null);
        }

        /// <summary>
        /// Returns true if any entry equals v. An empty list gives false.
        /// </summary>
        internal static bool ContainsApproverStatus(FSharpList<PersonApproverStatus> statuses, PersonApproverStatus v) {
            return ListModule.Exists<PersonApproverStatus>(new ApproverStatusMatcher(v), statuses);
        }

        /// <summary>
        /// Compares LeaveType and then the same fields as PersonStatusEqualsCore. It uses the
        /// default generic equality instead of a supplied comparer. Id, Title, the dates and times
        /// and PersonId take no part here.
        /// </summary>
        internal static bool PersonStatusEqualsDefault(PersonStatus @this, PersonStatus obj, Unit unitVar) {
            return @this.LeaveType == obj.LeaveType
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<double?>(@this.Hours, obj.Hours)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.DateOnly?>(@this.DecidedOn, obj.DecidedOn)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(@this.ReferenceId, obj.ReferenceId)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(@this.PreviousId, obj.PreviousId)
                && @this.Version == obj.Version
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ICollection<LeaveRequestApprover>>(@this.Approvers, obj.Approvers)
                && @this.IsCancelled == obj.IsCancelled
                && System.DateTime.Equals(@this.CreatedAt, obj.CreatedAt)
                && System.DateTime.Equals(@this.UpdatedAt, obj.UpdatedAt);
        }

        /// <summary>
        /// Keeps every status while the captured record is undecided. Once IsDecided() is true, it
        /// rejects Pending and ActivePending and keeps the rest.
        /// </summary>
        [global::System.Serializable]
        internal sealed class UndecidedStatusFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.PersonApproverStatus, bool> {
            /// <summary>
            /// Has no constructor, so this field must be assigned before Invoke is called.
            /// </summary>
            public global::Absents.PersonStatus @this;
            public override bool Invoke(Absents.PersonApproverStatus x) {
                if (this.@this.IsDecided()) {
                    if (x != Absents.PersonApproverStatus.ActivePending) {
                        return !(x == Absents.PersonApproverStatus.Pending);
                    }
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Projects an approver to its Status, for mapping approver lists to status lists.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ApproverStatusSelector : global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.LeaveRequestApprover, global::Absents.PersonApproverStatus> {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ApproverStatusSelector() {
            }
            public override global::Absents.PersonApproverStatus Invoke(global::Absents.LeaveRequestApprover _arg1) {
                return _arg1.Status;
            }

            /// <summary>
            /// Holds no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly global::AbsenceApprovalHelpers.StatusComparers.ApproverStatusSelector Instance = new global::AbsenceApprovalHelpers.StatusComparers.ApproverStatusSelector();
        }

        /// <summary>
        /// Matches approvers whose ApproverUserId equals the captured id.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ApproverUserIdMatcher : global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.LeaveRequestApprover, bool> {
            public global::Absents.UserId approverUserId;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ApproverUserIdMatcher(global::Absents.UserId approverUserId) {
                this.approverUserId = approverUserId;
            }
            public override bool Invoke(Absents.LeaveRequestApprover x) {
                // Uses the F# generic equality comparer, so the UserId values are compared
                // structurally through that comparer.
                return x.ApproverUserId.Equals(approverUserId, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }
        }
        /// <summary>
        /// Tests a status for equality with the one captured at construction.
        /// ContainsApproverStatus passes it to ListModule.Exists.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ApproverStatusMatcher : global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.PersonApproverStatus, bool> {
            public global::Absents.PersonApproverStatus TargetStatus;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ApproverStatusMatcher(global::Absents.PersonApproverStatus v) {
                this.TargetStatus = v;
            }
            public override bool Invoke(Absents.PersonApproverStatus x) {
                return x == TargetStatus;
            }
        }
    }
}
