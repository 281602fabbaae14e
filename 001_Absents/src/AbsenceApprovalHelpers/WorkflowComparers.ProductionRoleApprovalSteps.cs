namespace AbsenceApprovalHelpers {
  internal static partial class WorkflowComparers {
    /// <summary>
    /// Uses the same ordering as CompareStaticApprovalSteps, except that roleTypeIds takes the
    /// place of userIds: label, roleTypeIds, firstFlag, secondFlag. Only right is checked for null,
    /// so a null left throws on the first field read.
    /// </summary>
    internal static int CompareProductionRoleApprovalSteps ( Jalbeno.Absences.Config.ProductionRoleApprovalStep left, Jalbeno.Absences.Config.ProductionRoleApprovalStep right, global::Microsoft.FSharp.Core.Unit unitVar ) {
      if (right != null) {
        var comparison = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, left.label, right.label );
        if (comparison < 0)
          return comparison;
        if (comparison > 0)
          return comparison;
        var comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        comparison = left.roleTypeIds.CompareTo ( right.roleTypeIds, comp );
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
    /// The type test applies to obj, while the field values come from right. right must be a
    /// non-null step whenever obj passes the test. A non-matching or null obj returns 1 without
    /// reading any field.
    /// </summary>
    internal static int CompareProductionRoleApprovalStepsWithComparer ( global::System.Collections.IComparer comp, Jalbeno.Absences.Config.ProductionRoleApprovalStep left, object obj, Jalbeno.Absences.Config.ProductionRoleApprovalStep right, global::Microsoft.FSharp.Core.Unit unitVar ) {
      if (obj is Jalbeno.Absences.Config.ProductionRoleApprovalStep) {
        var comparison = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( comp, left.label, right.label );
        if (comparison < 0)
          return comparison;
        if (comparison > 0)
          return comparison;
        comparison = left.roleTypeIds.CompareTo ( right.roleTypeIds, comp );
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
