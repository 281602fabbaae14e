/*
 * Approval is a record of one user's approval entry: who, why they were added, an optional review
 * time, the outcome and an optional comment. New builds a fresh pending entry, and the
 * parameterless constructor with setters lets serializers fill one field by field. Equality,
 * ordering and hashing are structural over all five fields. Comparison and equality walk the
 * fields in declaration order, UserId, Reason, ReviewedAt, Result, Comment, and stop at the first
 * field that differs. Hashing folds the same fields in reverse order.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Absents {
  /// <summary>
  /// CLIMutable is what supplies the empty constructor and the property setters below, so instances
  /// can be mutated after construction.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType), global::Microsoft.FSharp.Core.CLIMutable]
  public sealed class Approval : global::System.IEquatable<Approval>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Approval>, global::System.IComparable, global::System.Collections.IStructuralComparable {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal UserId UserIdValue;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal ApprovalAddedReason ReasonValue;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpOption<DateTimeOffset> ReviewedAtValue;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public ApprovalResult ResultValue;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpOption<string> CommentValue;

    /// <summary>
    /// The index in each CompilationMapping attribute gives the field's position, matching the
    /// constructor's parameter order and the order used by comparison and equality.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public UserId UserId {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get {
        return this.UserIdValue;
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      set {
        this.UserIdValue = value;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public ApprovalAddedReason Reason {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get {
        return this.ReasonValue;
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      set {
        this.ReasonValue = value;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public global::Microsoft.FSharp.Core.FSharpOption<DateTimeOffset> ReviewedAt {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get {
        return this.ReviewedAtValue;
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      set {
        this.ReviewedAtValue = value;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public ApprovalResult Result {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get {
        return this.ResultValue;
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      set {
        this.ResultValue = value;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public global::Microsoft.FSharp.Core.FSharpOption<string> Comment {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get {
        return this.CommentValue;
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      set {
        this.CommentValue = value;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Approval))]
    public Approval(UserId userId, ApprovalAddedReason reason, global::Microsoft.FSharp.Core.FSharpOption<DateTimeOffset> reviewedAt, ApprovalResult result, global::Microsoft.FSharp.Core.FSharpOption<string> comment) {
      this.UserIdValue = userId;
      this.ReasonValue = reason;
      this.ReviewedAtValue = reviewedAt;
      this.ResultValue = result;
      this.CommentValue = comment;
    }

    /// <summary>
    /// All fields keep their default values until the setters run, so a deserialized Approval is
    /// only complete once every property has been assigned.
    /// </summary>
    public Approval() {
    }

    public override string ToString() {
      // "%+A" formats the record structurally, printing each field through its own formatting.
      global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<Approval, string>, global::Microsoft.FSharp.Core.Unit, string, string> format = new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<Approval, string>, global::Microsoft.FSharp.Core.Unit, string, string, Approval>("%+A");
      return PrintFormatToString(format).Invoke(this);
    }

    /// <summary>
    /// The comparison is lexicographic. For example, with equal UserId and Reason, this.ReviewedAt
    /// = Some t and obj.ReviewedAt = None, reviewedAtComparison is positive and is returned, and
    /// Result and Comment are never compared. GenericComparer gives F# compare semantics, where
    /// None sorts before Some.
    /// </summary>
    public int CompareTo(Approval obj) {
      if (this != null) {
        // When obj is null the result is 1, so a null argument sorts before any instance.
        if (obj != null) {
          int userComparison = this.UserIdValue.CompareTo(obj.UserIdValue, LanguagePrimitives.GenericComparer);
          // A positive result returns at once, a negative one returns through the else branch, and
          // only zero falls through to the next field.
          if (userComparison >= 0) {
            if (userComparison > 0) {
              return userComparison;
            }
          }

          else
            return userComparison;
          int reasonComparison = this.ReasonValue.CompareTo(obj.ReasonValue, LanguagePrimitives.GenericComparer);
          if (reasonComparison >= 0) {
            if (reasonComparison > 0) {
              return reasonComparison;
            }
          }

          else
            return reasonComparison;
          int reviewedAtComparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTimeOffset>>(LanguagePrimitives.GenericComparer, this.ReviewedAtValue, obj.ReviewedAtValue);
          if (reviewedAtComparison >= 0) {
            if (reviewedAtComparison > 0) {
              return reviewedAtComparison;
            }
          }
          else
            return reviewedAtComparison;
          int resultComparison = this.ResultValue.CompareTo(obj.ResultValue, LanguagePrimitives.GenericComparer);
          if (resultComparison >= 0) {
            if (resultComparison > 0) {
              return resultComparison;
            }
          }

          else
            return resultComparison;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.CommentValue, obj.CommentValue);
        }
        else
          return 1;
      }

      else if (obj == null)
        return 0;
      else
        return -1;
    }

    /// <summary>
    /// The cast throws InvalidCastException for a non-Approval argument; null passes the cast and
    /// reaches the overload above.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((Approval)obj);
    }

    /// <summary>
    /// This follows the same field order as CompareTo(Approval) but hands the caller's comparer to
    /// every field, so IStructuralComparable callers control how nested values are ordered.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      Approval other = (Approval)obj;

      if (this != null) {
        if (other != null) {
          int userComparison = this.UserIdValue.CompareTo(other.UserIdValue, comp);
          if (userComparison >= 0) {
            if (userComparison > 0) {
              return userComparison;
            }
          }

          else
            return userComparison;
          int reasonComparison = this.ReasonValue.CompareTo(other.ReasonValue, comp);
          if (reasonComparison >= 0) {
            if (reasonComparison > 0) {
              return reasonComparison;
            }
          }

          else
            return reasonComparison;
          int reviewedAtComparison = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTimeOffset>>(comp, this.ReviewedAtValue, other.ReviewedAtValue);
          if (reviewedAtComparison >= 0) {
            if (reviewedAtComparison > 0) {
              return reviewedAtComparison;
            }
          }
          else
            return reviewedAtComparison;
          int resultComparison = this.ResultValue.CompareTo(other.ResultValue, comp);
          if (resultComparison >= 0) {
            if (resultComparison > 0) {
              return resultComparison;
            }
          }

          else
            return resultComparison;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.CommentValue, other.CommentValue);
        }
        else
          return 1;
      }

      else if (other == null)
        return 0;
      else
        return -1;
    }

    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        int hash = 0;
        // Each step adds the field's hash and the previous hash shifted left 6 and right 2 to a
        // fixed constant. On this first step hash is 0, so the result is simply -1640531527 plus
        // the hash of Comment. The sums can exceed the int range and wrap in an unchecked context.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.CommentValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.ResultValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTimeOffset>>(comp, this.ReviewedAtValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.ReasonValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        // UserId is mixed in last, so its hash passes through no later shifts.
        hash = -1640531527 + (this.UserIdValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      else
        return 0;
    }

    /// <summary>
    /// The parameterless hash uses the generic equality comparer, so it agrees with Equals for
    /// values that are equal field by field.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// This checks the same fields in the same order as comparison, with the caller's comparer, and
    /// returns false at the first mismatch.
    /// </summary>
    public bool Equals(Approval obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          if (this.UserIdValue.Equals(obj.UserIdValue, comp)) {
            if (this.ReasonValue.Equals(obj.ReasonValue, comp)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTimeOffset>>(comp, this.ReviewedAtValue, obj.ReviewedAtValue)) {
                if (this.ResultValue.Equals(obj.ResultValue, comp))
                  return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.CommentValue, obj.CommentValue);
                else
                  return false;
              }
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    public bool Equals(object obj, IEqualityComparer comp) {
      // A null argument fails the type test, so the result is false rather than an exception.
      if (obj is Approval)
        return this.Equals((Approval)obj, comp);
      else
        return false;
    }

    public static Approval New(UserId userId, ApprovalAddedReason reason) {
      // A new entry always starts as Pending with no review time and no comment. For example,
      // New(u, r) gives Approval(u, r, None, Pending, None).
      return new Approval(userId, reason, null, ApprovalResult.Pending, null);
    }

    /// <summary>
    /// Without a comparer, each field uses its own Equals, and the options use F#
    /// equivalence-relation equality. The short-circuit order matches Equals(Approval,
    /// IEqualityComparer).
    /// </summary>
    public bool Equals(Approval obj) {
      if (this != null) {
        if (obj != null) {
          if (this.UserIdValue.Equals(obj.UserIdValue)) {
            if (this.ReasonValue.Equals(obj.ReasonValue)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<DateTimeOffset>>(this.ReviewedAtValue, obj.ReviewedAtValue)) {
                if (this.ResultValue.Equals(obj.ResultValue))
                  return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.CommentValue, obj.CommentValue);
                else
                  return false;
              }
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return false;
      }
      else
        return obj == null;
    }

    public sealed override bool Equals(object obj) {
      // Any object that is not an Approval, including null, is unequal.
      if (obj is Approval)
        return this.Equals((Approval)obj);
      else
        return false;
    }
  }
}
