/*
 * Orders approval-graph nodes field by field: id, then label, then description, then details, then
 * position. Each step returns the first nonzero result, so later fields only break ties. The two
 * methods differ only in their comparer. One uses F#'s generic comparer throughout, and the other
 * passes the supplied comparer into every field, including the nested id, details and position
 * comparisons.
 */
namespace AbsenceApprovalHelpers {
  internal static partial class WorkflowComparers {
    internal static int CompareGraphNodes<_details> ( Jalbeno.Absences.Config.GraphNode<_details> left, Jalbeno.Absences.Config.GraphNode<_details> right, global::Microsoft.FSharp.Core.Unit unitVar ) {
      var comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
      // The ids decide first, and only nodes with equal ids fall through to the label comparison.
      var comparison = left.id.CompareTo ( right.id, comp );
      if (comparison < 0)
        return comparison;
      if (comparison > 0)
        return comparison;
      // Labels are options, and F# generic comparison puts None before any Some. So an unlabelled
      // node sorts ahead of a labelled node that has the same id.
      comparison = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, left.label, right.label );
      if (comparison < 0)
        return comparison;
      if (comparison > 0)
        return comparison;
      comparison = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, left.description, right.description );
      if (comparison < 0)
        return comparison;
      if (comparison > 0)
        return comparison;
      // details has a generic type, so its order comes from whatever comparison that type defines,
      // reached through the comparer.
      comparison = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<_details> ( comp, left.details, right.details );
      if (comparison < 0)
        return comparison;
      if (comparison > 0)
        return comparison;
      // Position is compared last and its result is returned unchanged, so a result of 0 means all
      // five fields compared equal.
      return left.position.CompareTo ( right.position, comp );
    }

    internal static int CompareGraphNodesWithComparer<_details> ( global::System.Collections.IComparer comp, Jalbeno.Absences.Config.GraphNode<_details> left, Jalbeno.Absences.Config.GraphNode<_details> right, global::Microsoft.FSharp.Core.Unit unitVar ) {
      // This follows the same chain as CompareGraphNodes, but comp is used for every field, so the
      // caller's comparer also governs the nested values.
      var comparison = left.id.CompareTo ( right.id, comp );
      if (comparison < 0)
        return comparison;
      if (comparison > 0)
        return comparison;
      comparison = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( comp, left.label, right.label );
      if (comparison < 0)
        return comparison;
      if (comparison > 0)
        return comparison;
      comparison = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>> ( comp, left.description, right.description );
      if (comparison < 0)
        return comparison;
      if (comparison > 0)
        return comparison;
      comparison = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<_details> ( comp, left.details, right.details );
      if (comparison < 0)
        return comparison;
      if (comparison > 0)
        return comparison;
      return left.position.CompareTo ( right.position, comp );
    }
  }
}
