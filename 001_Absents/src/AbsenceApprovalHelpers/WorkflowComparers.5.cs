using f.l;
namespace AbsenceApprovalHelpers {
  internal static partial class WorkflowComparers {
    /// <summary>
    /// Scans the list linearly and returns true on the first equal head. TailOrNull is null only
    /// for the empty list, so the loop ends there and an empty list gives false. Duplicates in the
    /// list do not change the result. The argument e is carried along but never compared.
    /// </summary>
    internal static bool ContainsDepartmentId<_a> ( int configuredDepartmentId, _a e, global::Microsoft.FSharp.Collections.FSharpList<int> xs1 ) {
      while (xs1.TailOrNull != null) {
        var fSharpList = xs1;
        var tailOrNull = fSharpList.TailOrNull;
        var headOrDefault = fSharpList.HeadOrDefault;
        if (configuredDepartmentId == headOrDefault)
          return true;
        // These reassignments leave configuredDepartmentId and e unchanged; only xs1 moves to the
        // tail.
        var tempVar = configuredDepartmentId;
        var e2 = e;
        xs1 = tailOrNull;
        e = e2;
        configuredDepartmentId = tempVar;
      }

      return false;
    }

    /// <summary>
    /// Scans the same way as ContainsDepartmentId, on the work area list. It stops at the first
    /// match, and an empty list gives false.
    /// </summary>
    internal static bool ContainsWorkareaId<_a> ( int configuredWorkareaId, _a e, global::Microsoft.FSharp.Collections.FSharpList<int> xs1 ) {
      while (xs1.TailOrNull != null) {
        var fSharpList = xs1;
        var tailOrNull = fSharpList.TailOrNull;
        var headOrDefault = fSharpList.HeadOrDefault;
        if (configuredWorkareaId == headOrDefault)
          return true;
        // Only xs1 advances here; configuredWorkareaId and e keep their values.
        var tempVar = configuredWorkareaId;
        var e2 = e;
        xs1 = tailOrNull;
        e = e2;
        configuredWorkareaId = tempVar;
      }

      return false;
    }

    [global::System.Serializable]
    internal sealed class ContractTypeCategoryIdSelector : global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Data.Models.Contract,global::Microsoft.FSharp.Core.FSharpOption<short>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ContractTypeCategoryIdSelector ( ) { }

      public override global::Microsoft.FSharp.Core.FSharpOption<short> Invoke ( Jalbeno.Data.Models.Contract contract ) => global::Microsoft.FSharp.Core.OptionModule.OfNullable ( contract.ContractType.ContractTypesCategory );

      internal static readonly ContractTypeCategoryIdSelector Instance = new ContractTypeCategoryIdSelector ( );
    }

    /// <summary>
    /// Matches a user's contract type id by plain int equality with the configured id.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ContractTypeIdMatcher : global::Microsoft.FSharp.Core.FSharpFunc<int,bool> {
      public int contractTypeId;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ContractTypeIdMatcher ( int contractTypeId ) {
        this.contractTypeId = contractTypeId;
      }

      public override bool Invoke ( int givenId ) {
        return givenId == contractTypeId;
      }
    }

    /// <summary>
    /// Matches a user's contract type category id by short equality with the configured category
    /// id.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ContractTypeCategoryIdMatcher : global::Microsoft.FSharp.Core.FSharpFunc<short,bool> {
      public short contractTypeCategoryId;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ContractTypeCategoryIdMatcher ( short contractTypeCategoryId ) {
        this.contractTypeCategoryId = contractTypeCategoryId;
      }

      public override bool Invoke ( short givenId ) {
        return givenId == contractTypeCategoryId;
      }
    }

    /// <summary>
    /// Captures one user's contract type ids and category ids. A category id is tested only against
    /// the category list (short), and a type id only against the type list (int). An empty list
    /// gives false for that kind.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ContractTypeFilter : global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Absences.Config.ContractTypeCategoryIdOrContractTypeId,bool> {
      public global::Microsoft.FSharp.Collections.FSharpList<int> userContractTypeIds;

      public global::Microsoft.FSharp.Collections.FSharpList<short> userContractTypeCategoryIds;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ContractTypeFilter ( global::Microsoft.FSharp.Collections.FSharpList<int> userContractTypeIds, global::Microsoft.FSharp.Collections.FSharpList<short> userContractTypeCategoryIds ) {
        this.userContractTypeIds = userContractTypeIds;
        this.userContractTypeCategoryIds = userContractTypeCategoryIds;
      }

      public override bool Invoke ( Jalbeno.Absences.Config.ContractTypeCategoryIdOrContractTypeId _arg1 ) {
        if (_arg1 is Jalbeno.Absences.Config.ContractTypeCategoryIdOrContractTypeId.ContractTypeCategoryId) {
          var tempVar = (Jalbeno.Absences.Config.ContractTypeCategoryIdOrContractTypeId.ContractTypeCategoryId)_arg1;
          var item = tempVar.item;
          // A new matcher is allocated on every call, and ListModule.Exists stops at the first
          // element that matches.
          var exists = global::Microsoft.FSharp.Collections.ListModule.Exists<short> ( new ContractTypeCategoryIdMatcher ( item ), userContractTypeCategoryIds );
          return exists;
        }
        else {
          // Any value that is not ContractTypeCategoryId is cast to ContractTypeId. The cast
          // throws InvalidCastException for a value of any other kind.
          var tempVar2 = (Jalbeno.Absences.Config.ContractTypeCategoryIdOrContractTypeId.ContractTypeId)_arg1;
          var item2 = tempVar2.item;
          var exists2 = global::Microsoft.FSharp.Collections.ListModule.Exists<int> ( new ContractTypeIdMatcher ( item2 ), userContractTypeIds );
          return exists2;
        }
      }
    }
  }
}
