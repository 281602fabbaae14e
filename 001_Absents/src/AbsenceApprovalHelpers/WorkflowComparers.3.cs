using f.l;
namespace AbsenceApprovalHelpers {
  internal static partial class WorkflowComparers {
    /// <summary>
    /// Uses the same ordering as CompareStaticApprovalSteps, except that roleTypeIds takes the
    /// place of userIds: label, roleTypeIds, firstFlag, secondFlag. Only obj is checked for null,
    /// so a null this2 throws on the first field read.
    /// </summary>
    internal static int CompareProductionRoleApprovalSteps ( Jalbeno.Absences.Config.ProductionRoleApprovalStep this2, Jalbeno.Absences.Config.ProductionRoleApprovalStep obj, global::Microsoft.FSharp.Core.Unit unitVar ) {
      if (obj != null) {
        var x = this2.label;
        var y = obj.label;
        var num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, x, y );
        if (num < 0)
          return num;
        if (num > 0)
          return num;
        var comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        var fSharpList = this2.roleTypeIds;
        var objTemp = obj.roleTypeIds;
        num = fSharpList.CompareTo ( objTemp, comp );
        if (num < 0)
          return num;
        if (num > 0)
          return num;
        comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        var skippable = this2.firstFlag;
        var objTemp2 = obj.firstFlag;
        num = skippable.CompareTo ( objTemp2, comp );
        if (num < 0)
          return num;
        if (num > 0)
          return num;
        comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        var skippable2 = this2.secondFlag;
        var objTemp3 = obj.secondFlag;
        var result = skippable2.CompareTo ( objTemp3, comp );
        return result;
      }

      // A null obj makes any step sort after it.
      return 1;
    }

    /// <summary>
    /// The type test applies to obj, while the field values come from objTemp. objTemp must be a
    /// non-null step whenever obj passes the test. A non-matching or null obj returns 1 without
    /// reading any field.
    /// </summary>
    internal static int CompareProductionRoleApprovalStepsWithComparer ( global::System.Collections.IComparer comp, Jalbeno.Absences.Config.ProductionRoleApprovalStep this2, object obj, Jalbeno.Absences.Config.ProductionRoleApprovalStep objTemp, global::Microsoft.FSharp.Core.Unit unitVar ) {
      if (obj is Jalbeno.Absences.Config.ProductionRoleApprovalStep) {
        var x = this2.label;
        var y = objTemp.label;
        var num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( comp, x, y );
        if (num < 0)
          return num;
        if (num > 0)
          return num;
        var fSharpList = this2.roleTypeIds;
        var objTemp2 = objTemp.roleTypeIds;
        num = fSharpList.CompareTo ( objTemp2, comp );
        if (num < 0)
          return num;
        if (num > 0)
          return num;
        var skippable = this2.firstFlag;
        var objTemp3 = objTemp.firstFlag;
        num = skippable.CompareTo ( objTemp3, comp );
        if (num < 0)
          return num;
        if (num > 0)
          return num;
        var skippable2 = this2.secondFlag;
        var objTemp4 = objTemp.secondFlag;
        var result = skippable2.CompareTo ( objTemp4, comp );
        return result;
      }

      return 1;
    }
  }
}
