using f.l;
namespace AbsenceApprovalHelpers {
  internal static partial class WorkflowComparers {
    /// <summary>
    /// Orders nodes by id, then label, then description, then details, then position, returning the
    /// first nonzero result. Every step uses GenericComparer, so label and description follow F#
    /// option ordering, in which None sorts before Some.
    /// </summary>
    internal static int CompareGraphNodes<_details> ( Jalbeno.Absences.Config.GraphNode<_details> this2, Jalbeno.Absences.Config.GraphNode<_details> obj, global::Microsoft.FSharp.Core.Unit unitVar ) {
      var num = 0;
      var comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
      var nodeId = this2.id;
      var objTemp = obj.id;
      num = nodeId.CompareTo ( objTemp, comp );
      if (num < 0)
        return num;
      if (num > 0)
        return num;
      var x = this2.label;
      var y = obj.label;
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, x, y );
      if (num < 0)
        return num;
      if (num > 0)
        return num;
      var x2 = this2.description;
      var y2 = obj.description;
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, x2, y2 );
      if (num < 0)
        return num;
      if (num > 0)
        return num;
      comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
      var x3 = this2.details;
      var y3 = obj.details;
      num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<_details> ( comp, x3, y3 );
      if (num < 0)
        return num;
      if (num > 0)
        return num;
      comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
      var xYPosition = this2.position;
      var xYPosition2 = obj.position;
      num = xYPosition.CompareTo ( xYPosition2, comp );
      var result = num;
      return result;
    }

    /// <summary>
    /// Uses the same field order as CompareGraphNodes, but every field, including the generic
    /// details, goes through the caller's comp. A custom comparer can therefore change how details
    /// are ordered, while CompareGraphNodes always uses GenericComparer.
    /// </summary>
    internal static int CompareGraphNodesWithComparer<_details> ( global::System.Collections.IComparer comp, Jalbeno.Absences.Config.GraphNode<_details> this2, Jalbeno.Absences.Config.GraphNode<_details> objTemp, global::Microsoft.FSharp.Core.Unit unitVar ) {
      var nodeId = this2.id;
      var objTemp2 = objTemp.id;
      var num = nodeId.CompareTo ( objTemp2, comp );
      if (num < 0)
        return num;
      if (num > 0)
        return num;
      var x = this2.label;
      var y = objTemp.label;
      var num2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( comp, x, y );
      if (num2 < 0)
        return num2;
      if (num2 > 0)
        return num2;
      var x2 = this2.description;
      var y2 = objTemp.description;
      num2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( comp, x2, y2 );
      if (num2 < 0)
        return num2;
      if (num2 > 0)
        return num2;
      var x3 = this2.details;
      var y3 = objTemp.details;
      num2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<_details> ( comp, x3, y3 );
      if (num2 < 0)
        return num2;
      if (num2 > 0)
        return num2;
      var xYPosition = this2.position;
      var xYPosition2 = objTemp.position;
      num2 = xYPosition.CompareTo ( xYPosition2, comp );
      return num2;
    }
  }
}
