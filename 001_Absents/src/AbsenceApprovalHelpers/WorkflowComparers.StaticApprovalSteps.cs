namespace AbsenceApprovalHelpers {
  internal static partial class WorkflowComparers {
    /// <summary>
    /// Orders steps by label, then userIds, then firstFlag, then secondFlag. Only right is checked
    /// for null. A null left throws on the first field access.
    /// </summary>
    internal static int CompareStaticApprovalSteps ( Jalbeno.Absences.Config.StaticApprovalStep left, Jalbeno.Absences.Config.StaticApprovalStep right, global::Microsoft.FSharp.Core.Unit unitVar ) {
      if (right != null) {
        var comparison = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, left.label, right.label );
        if (comparison < 0)
          return comparison;
        if (comparison > 0)
          return comparison;
        var comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        comparison = left.userIds.CompareTo ( right.userIds, comp );
        if (comparison < 0)
          return comparison;
        if (comparison > 0)
          return comparison;
        comparison = left.firstFlag.CompareTo ( right.firstFlag, comp );
        if (comparison < 0)
          return comparison;
        if (comparison > 0)
          return comparison;
        return left.secondFlag.CompareTo ( right.secondFlag, comp );
      }

      // A null right makes any step sort after it.
      return 1;
    }

    /// <summary>
    /// Only obj's runtime type is tested, but the fields are read from right. right must
    /// therefore be a non-null step whenever obj is one. If obj is any other type, or null, the
    /// result is 1 and no field is read.
    /// </summary>
    internal static int CompareStaticApprovalStepsWithComparer ( global::System.Collections.IComparer comp, Jalbeno.Absences.Config.StaticApprovalStep left, object obj, Jalbeno.Absences.Config.StaticApprovalStep right, global::Microsoft.FSharp.Core.Unit unitVar ) {
      if (obj is Jalbeno.Absences.Config.StaticApprovalStep) {
        var comparison = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( comp, left.label, right.label );
        if (comparison < 0)
          return comparison;
        if (comparison > 0)
          return comparison;
        comparison = left.userIds.CompareTo ( right.userIds, comp );
        if (comparison < 0)
          return comparison;
        if (comparison > 0)
          return comparison;
        comparison = left.firstFlag.CompareTo ( right.firstFlag, comp );
        if (comparison < 0)
          return comparison;
        if (comparison > 0)
          return comparison;
        return left.secondFlag.CompareTo ( right.secondFlag, comp );
      }

      return 1;
    }
  }
}
