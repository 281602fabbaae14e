/*
 * Exposes three outbox HTTP endpoints and the types used to filter outbox items. Each endpoint is
 * a pair of an endpoint description and a handler-composing function, read from
 * Implementation.OutboxApi. RequestOutboxStatistic carries a single TimeSpan, and its equality,
 * hashing and ordering all depend only on that value. Two filters sort outbox items by their last
 * processing result: one matches items with no result yet, the other items whose result is an
 * error.
 */
namespace Jalbeno.Absences {

  using System;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using Microsoft.FSharp.Core;

  public static class OutboxApi {
    /// <summary>
    /// Each pair's function takes the next handler (HttpContext to a task of optional HttpContext)
    /// and returns a handler of the same shape. The expression-bodied property reads the
    /// implementation member on every access.
    /// </summary>
    public static Tuple<TsGen.ApiEndpoint, FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> getOutboxStatistic => Implementation.OutboxApi.getOutboxStatistic;
    public static Tuple<TsGen.ApiEndpoint, FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> getOutbox => Implementation.OutboxApi.getOutbox;
    public static Tuple<TsGen.ApiEndpoint, FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> retryOutboxItem => Implementation.OutboxApi.retryOutboxItem;

    /// <summary>
    /// Record with one field, since; every comparison, hash and equality member below works only on
    /// that value.
    /// </summary>
    [Serializable]
    [CLIMutable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RequestOutboxStatistic : IEquatable<RequestOutboxStatistic>, System.Collections.IStructuralEquatable, IComparable<RequestOutboxStatistic>, IComparable, System.Collections.IStructuralComparable {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TimeSpan since;
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [DebuggerNonUserCode]
      public TimeSpan Since {
        get {
          return this.since;
        }

        [DebuggerNonUserCode]
        set {
          this.since = value;
        }
      }

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields |
                         DynamicallyAccessedMemberTypes.PublicProperties |
                         DynamicallyAccessedMemberTypes.NonPublicFields |
                         DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RequestOutboxStatistic))]
      [DebuggerNonUserCode]
      public RequestOutboxStatistic(TimeSpan since) {
        this.since = since;
      }

      [DebuggerNonUserCode]
      public RequestOutboxStatistic() {
      }

      [DebuggerNonUserCode]
      public override String ToString() {
        // Formats the record with F# structured printing ("%+A"), so the output shows the field
        // name and its value.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RequestOutboxStatistic, string>>(new PrintfFormat<FSharpFunc<RequestOutboxStatistic, string>, Unit, string, string, RequestOutboxStatistic>("%+A")).Invoke(this);
      }

      [DebuggerNonUserCode]
      public Int32 CompareTo(RequestOutboxStatistic obj) {
        // A null argument orders after this instance (result 1). Otherwise the since values
        // decide, e.g. 1 minute against 2 minutes gives a negative result.
        return (this == null) ? ((obj == null) ? 0 : -1) : ((obj == null) ? 1 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<TimeSpan>(LanguagePrimitives.GenericComparer, this.since, obj.since));
      }

      [DebuggerNonUserCode]
      public Int32 CompareTo(object obj) {
        // The cast throws InvalidCastException for objects of another type; a null argument is
        // passed through and yields 1.
        return this.CompareTo((RequestOutboxStatistic)obj);
      }

      [DebuggerNonUserCode]
      public Int32 CompareTo(object obj, System.Collections.IComparer comp) {
        RequestOutboxStatistic thisInst = (RequestOutboxStatistic)obj;
        // Same ordering as the typed overload, but since is compared with the caller's comparer
        // instead of the generic one.
        return (this == null) ? ((thisInst == null) ? 0 : -1) : ((thisInst == null) ? 1 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<TimeSpan>(comp, this.since, thisInst.since));
      }

      [DebuggerNonUserCode]
      public Int32 GetHashCode(System.Collections.IEqualityComparer comp) {
        // Mixes the hash of since with fixed constants, so equal since values always give equal
        // hashes, consistent with Equals.
        return (this == null) ? 0 : ((-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TimeSpan>(comp, this.since)) * 1640531527 + 0);
      }

      [DebuggerNonUserCode]
      public sealed override Int32 GetHashCode() {
        // Uses the F# generic equality comparer, so hashing agrees with the comparer-free Equals
        // overloads.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      [DebuggerNonUserCode]
      public Boolean Equals(RequestOutboxStatistic obj, System.Collections.IEqualityComparer comp) {
        return (this == null) ? (obj == null) : ((obj != null) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TimeSpan>(comp, this.since, obj.since));
      }

      [DebuggerNonUserCode]
      public Boolean Equals(object obj, System.Collections.IEqualityComparer comp) {
        RequestOutboxStatistic thisInst = obj as RequestOutboxStatistic;
        // A null argument or one of another type yields false instead of throwing.
        return (thisInst != null) && this.Equals(thisInst, comp);
      }

      [DebuggerNonUserCode]
      public Boolean Equals(RequestOutboxStatistic obj) {
        return (this == null) ? (obj == null) : ((obj != null) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TimeSpan>(this.since, obj.since));
      }

      [DebuggerNonUserCode]
      public sealed override Boolean Equals(object obj) {
        RequestOutboxStatistic thisInst = obj as RequestOutboxStatistic;
        // Delegates to the typed overload after a safe type test, so foreign types compare
        // unequal.
        return (thisInst != null) && this.Equals(thisInst);
      }
    }

    [Serializable]
    internal static class UnattemptedItemFilter {

      internal static Boolean Invoke(Absents.Db.OutboxItem x) {
        // True when LastProcessingResult is None, meaning no processing outcome has been recorded
        // for the item yet.
        return FSharpOption<Tuple<FSharpResult<string, string>, DateTimeOffset>>.get_IsNone(x.LastProcessingResult);
      }
    }

    [Serializable]
    internal static class FailedAttemptFilter {

      /// <summary>
      /// True only when a result exists and it is an Error. Items with no result, or with an Ok
      /// result, give false.
      /// </summary>
      internal static Boolean Invoke(Absents.Db.OutboxItem v) {
        FSharpOption<Tuple<FSharpResult<string, string>, DateTimeOffset>> fSharpOption = v.LastProcessingResult;
        Tuple<FSharpResult<string, string>, DateTimeOffset> tuple;
        // A None option is represented by null, so this check is what treats an item without a
        // result as not failed.
        if (fSharpOption == null) {
          return false;
        } else {
          tuple = fSharpOption.Value;
          FSharpResult<string, string> item = tuple.Item1;
          return item.IsError;
        }
      }
    }
  }
}
