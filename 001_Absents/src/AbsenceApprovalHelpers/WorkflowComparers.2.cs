using f.l;
namespace AbsenceApprovalHelpers {
  internal static partial class WorkflowComparers {
    /// <summary>
    /// Orders steps by label, then userIds, then firstFlag, then secondFlag. Only obj is checked
    /// for null. A null this2 throws on the first field access.
    /// </summary>
    internal static int CompareStaticApprovalSteps ( Jalbeno.Absences.Config.StaticApprovalStep this2, Jalbeno.Absences.Config.StaticApprovalStep obj, global::Microsoft.FSharp.Core.Unit unitVar ) {
      if (obj != null) {
        var x = this2.label;
        var y = obj.label;
        var num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, x, y );
        if (num < 0)
          return num;
        if (num > 0)
          return num;
        var comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        var fSharpList = this2.userIds;
        var objTemp = obj.userIds;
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
    /// Only obj's runtime type is tested, but the fields are read from objTemp. objTemp must
    /// therefore be a non-null step whenever obj is one. If obj is any other type, or null, the
    /// result is 1 and no field is read.
    /// </summary>
    internal static int CompareStaticApprovalStepsWithComparer ( global::System.Collections.IComparer comp, Jalbeno.Absences.Config.StaticApprovalStep this2, object obj, Jalbeno.Absences.Config.StaticApprovalStep objTemp, global::Microsoft.FSharp.Core.Unit unitVar ) {
      if (obj is Jalbeno.Absences.Config.StaticApprovalStep) {
        var x = this2.label;
        var y = objTemp.label;
        var num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( comp, x, y );
        if (num < 0)
          return num;
        if (num > 0)
          return num;
        var fSharpList = this2.userIds;
        var objTemp2 = objTemp.userIds;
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
