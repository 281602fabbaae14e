/*
 * Supplies the membership tests that decide whether a user's department, work area, contract type
 * or contract-type category matches an id set in an approval condition. The two Contains helpers
 * walk an F# list by hand. The closure classes wrap a single comparison as an F# function, so
 * ListModule.Exists can scan a list with it. ContractTypeFilter chooses which of the user's lists
 * to scan from the case of the configured union value.
 */
namespace AbsenceApprovalHelpers {
  internal static partial class WorkflowComparers {
    internal static bool ContainsDepartmentId<_a> ( int configuredDepartmentId, _a e, global::Microsoft.FSharp.Collections.FSharpList<int> ids ) {
      // An empty F# list has a null TailOrNull, so the loop ends after the last element, and an
      // empty ids list returns false at once. It returns on the first match, so duplicates in ids
      // change nothing. For ids [4; 9] and a configured 9, it misses on 4, moves to [9] and
      // returns true.
      while (ids.TailOrNull != null) {
        var tail = ids.TailOrNull;
        if (configuredDepartmentId == ids.HeadOrDefault)
          return true;
        ids = tail;
      }

      return false;
    }

    internal static bool ContainsWorkareaId<_a> ( int configuredWorkareaId, _a e, global::Microsoft.FSharp.Collections.FSharpList<int> ids ) {
      // This is the same scan as ContainsDepartmentId, applied to work-area ids, and an empty list
      // also gives false.
      while (ids.TailOrNull != null) {
        var tail = ids.TailOrNull;
        if (configuredWorkareaId == ids.HeadOrDefault)
          return true;
        ids = tail;
      }

      return false;
    }

    [global::System.Serializable]
    internal sealed class ContractTypeCategoryIdSelector : global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Data.Models.Contract,global::Microsoft.FSharp.Core.FSharpOption<short>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ContractTypeCategoryIdSelector ( ) { }

      /// <summary>
      /// ContractTypesCategory is nullable, so a contract whose type has no category maps to None
      /// rather than to Some id.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<short> Invoke ( Jalbeno.Data.Models.Contract contract ) => global::Microsoft.FSharp.Core.OptionModule.OfNullable ( contract.ContractType.ContractTypesCategory );

      /// <summary>
      /// The selector holds no state, so one shared instance serves every call.
      /// </summary>
      internal static readonly ContractTypeCategoryIdSelector Instance = new ContractTypeCategoryIdSelector ( );
    }

    [global::System.Serializable]
    internal sealed class ContractTypeIdMatcher : global::Microsoft.FSharp.Core.FSharpFunc<int,bool> {
      /// <summary>
      /// This is the configured id that each element of the user's list is compared against when
      /// Exists calls Invoke.
      /// </summary>
      public int contractTypeId;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ContractTypeIdMatcher ( int contractTypeId ) {
        this.contractTypeId = contractTypeId;
      }

      public override bool Invoke ( int givenId ) {
        return givenId == contractTypeId;
      }
    }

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

    [global::System.Serializable]
    internal sealed class ContractTypeFilter : global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Absences.Config.ContractTypeCategoryIdOrContractTypeId,bool> {
      /// <summary>
      /// These are the user's contract type ids and category ids, captured at construction and read
      /// on each Invoke. Only one of them is scanned per call, depending on the configured case.
      /// </summary>
      public global::Microsoft.FSharp.Collections.FSharpList<int> userContractTypeIds;

      public global::Microsoft.FSharp.Collections.FSharpList<short> userContractTypeCategoryIds;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ContractTypeFilter ( global::Microsoft.FSharp.Collections.FSharpList<int> userContractTypeIds, global::Microsoft.FSharp.Collections.FSharpList<short> userContractTypeCategoryIds ) {
        this.userContractTypeIds = userContractTypeIds;
        this.userContractTypeCategoryIds = userContractTypeCategoryIds;
      }

      public override bool Invoke ( Jalbeno.Absences.Config.ContractTypeCategoryIdOrContractTypeId configured ) {
        // A configured category id is checked only against the user's category ids, and any other
        // case is read as a contract type id. For a configured ContractTypeId 7 and user ids [3;
        // 7], Exists stops at 7 and returns true. An empty list on the chosen side gives false.
        if (configured is Jalbeno.Absences.Config.ContractTypeCategoryIdOrContractTypeId.ContractTypeCategoryId) {
          var categoryId = ((Jalbeno.Absences.Config.ContractTypeCategoryIdOrContractTypeId.ContractTypeCategoryId)configured).item;
          return global::Microsoft.FSharp.Collections.ListModule.Exists<short> ( new ContractTypeCategoryIdMatcher ( categoryId ), userContractTypeCategoryIds );
        }
        else {
          var contractTypeId = ((Jalbeno.Absences.Config.ContractTypeCategoryIdOrContractTypeId.ContractTypeId)configured).item;
          return global::Microsoft.FSharp.Collections.ListModule.Exists<int> ( new ContractTypeIdMatcher ( contractTypeId ), userContractTypeIds );
        }
      }
    }
  }
}
