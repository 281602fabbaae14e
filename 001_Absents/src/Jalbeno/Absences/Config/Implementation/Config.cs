/*
 * Static helpers give AbsentApprovalConfigDto its ordering, hashing and equality, and hold
 * single-instance F# function objects for working over config graph nodes and request form
 * settings. Ordering looks only at reasons, requestFormSettings, admins and modules, in that
 * order. Hashing and equality also take in name, nodes and edges. The F# unit parameters carry no
 * data.
 */
using System.Collections.Generic;
namespace Jalbeno.Absences.Config.Implementation {
  internal static class Config {
    /// <summary>
    /// Compares field by field with F#'s GenericComparer and returns the first nonzero result. For
    /// example, if reasons compare as 0 and requestFormSettings as -1, the result is -1 and admins
    /// and modules are never compared.
    /// </summary>
    internal static int CompareConfigs ( Jalbeno.Absences.Config.AbsentApprovalConfigDto left, Jalbeno.Absences.Config.AbsentApprovalConfigDto right, global::Microsoft.FSharp.Core.Unit unitVar ) {
      var comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
      var comparison = left.reasons.CompareTo ( right.reasons, comp );
      // The checks for below zero and above zero together return any nonzero result, so execution
      // falls through only when the fields are equal.
      if (comparison < 0)
        return comparison;
      if (comparison > 0)
        return comparison;
      comparison = left.requestFormSettings.CompareTo ( right.requestFormSettings, comp );
      if (comparison < 0)
        return comparison;
      if (comparison > 0)
        return comparison;
      comparison = left.admins.CompareTo ( right.admins, comp );
      if (comparison < 0)
        return comparison;
      if (comparison > 0)
        return comparison;
      return left.modules.CompareTo ( right.modules, comp );
    }

    /// <summary>
    /// When n is above zero it is returned unchanged and no field is read. Otherwise the same four
    /// fields are compared in the same order as CompareConfigs, but with the caller's comparer.
    /// </summary>
    internal static int CompareConfigsWithComparer ( global::System.Collections.IComparer comp, Jalbeno.Absences.Config.AbsentApprovalConfigDto left, Jalbeno.Absences.Config.AbsentApprovalConfigDto right, int n, global::Microsoft.FSharp.Core.Unit unitVar ) {
      if (n <= 0) {
        int comparison = left.reasons.CompareTo ( right.reasons, comp );
        // The paired checks comparison >= 0 and comparison <= 0 together mean the fields are equal, so only
        // then does the comparison move on to the next field.
        if (comparison >= 0) {
          if (comparison <= 0) {
            var formSettingsComparison = left.requestFormSettings.CompareTo ( right.requestFormSettings, comp );
            if (formSettingsComparison >= 0) {
              if (formSettingsComparison <= 0) {
                var adminsComparison = left.admins.CompareTo ( right.admins, comp );
                if (adminsComparison >= 0) {
                  if (adminsComparison <= 0) {
                    return left.modules.CompareTo ( right.modules, comp );
                  }

                  return adminsComparison;
                }

                return adminsComparison;
              }

              return formSettingsComparison;
            }

            return formSettingsComparison;
          }

          return comparison;
        }

        return comparison;
      }

      // Reached only when n is positive.
      return n;
    }

    /// <summary>
    /// Folds the field hashes in reverse field order: modules first, name last. Each step adds the
    /// constant, the field hash, the running hash shifted left by 6 and the running hash shifted
    /// right by 2. Overflow wraps under default unchecked arithmetic. From hash 0, the first step
    /// gives -1640531527 plus the modules hash.
    /// </summary>
    internal static int GetConfigHashCode ( global::System.Collections.IEqualityComparer comp, Jalbeno.Absences.Config.AbsentApprovalConfigDto config, global::Microsoft.FSharp.Core.Unit unitVar ) {
      var hash = 0;
      var fieldHash = config.modules.GetHashCode ( comp );
      hash = -1640531527 + (fieldHash + (hash << 6) + (hash >> 2));
      fieldHash = config.admins.GetHashCode ( comp );
      hash = -1640531527 + (fieldHash + (hash << 6) + (hash >> 2));
      fieldHash = config.requestFormSettings.GetHashCode ( comp );
      hash = -1640531527 + (fieldHash + (hash << 6) + (hash >> 2));
      fieldHash = config.reasons.GetHashCode ( comp );
      hash = -1640531527 + (fieldHash + (hash << 6) + (hash >> 2));
      fieldHash = config.edges.GetHashCode ( comp );
      hash = -1640531527 + (fieldHash + (hash << 6) + (hash >> 2));
      fieldHash = config.nodes.GetHashCode ( comp );
      hash = -1640531527 + (fieldHash + (hash << 6) + (hash >> 2));
      // A null name hashes as 0, so it still takes a mixing step and the number of steps stays
      // fixed at seven.
      if (config.name != null)
        fieldHash = config.name.GetHashCode ( );
      else
        fieldHash = 0;
      hash = -1640531527 + (fieldHash + (hash << 6) + (hash >> 2));
      return hash;
    }

    internal static bool ConfigEquals ( Jalbeno.Absences.Config.AbsentApprovalConfigDto left, Jalbeno.Absences.Config.AbsentApprovalConfigDto right, global::System.Collections.IEqualityComparer comp, global::Microsoft.FSharp.Core.Unit unitVar ) {
      // The static String.Equals treats two null names as equal. The && chain stops at the first
      // unequal field, beginning with name.
      return global::System.String.Equals ( left.name, right.name ) && left.nodes.Equals ( right.nodes, comp ) && left.edges.Equals ( right.edges, comp ) && left.reasons.Equals ( right.reasons, comp ) && left.requestFormSettings.Equals ( right.requestFormSettings, comp ) && left.admins.Equals ( right.admins, comp ) && left.modules.Equals ( right.modules, comp );
    }

    [global::System.Serializable]
    internal sealed class NodeIdSelector : global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Absences.Config.GraphNode<Jalbeno.Absences.Config.AbsentApprovalConfigNodeDetails>, global::Absents.AbstractWorkflow.NodeId> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal NodeIdSelector ( ) { }

      public override global::Absents.AbstractWorkflow.NodeId Invoke ( Jalbeno.Absences.Config.GraphNode<Jalbeno.Absences.Config.AbsentApprovalConfigNodeDetails> node ) {
        return node.id;
      }

      internal static readonly NodeIdSelector Instance = new NodeIdSelector ( );
    }

    /// <summary>
    /// Returns true only for trigger nodes (the graph's Triggers); every
    /// other tag gives false.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RootNodeFilter : global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Absences.Config.GraphNode<Jalbeno.Absences.Config.AbsentApprovalConfigNodeDetails>, bool> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RootNodeFilter ( ) { }

      public override bool Invoke ( Jalbeno.Absences.Config.GraphNode<Jalbeno.Absences.Config.AbsentApprovalConfigNodeDetails> x ) {
        // Only the details tag is read; the node's id and other content play no part in the
        // result.
        if (x.details.IsTrigger)
          return true;
        return false;
      }

      internal static readonly RootNodeFilter Instance = new RootNodeFilter ( );
    }

    [global::System.Serializable]
    internal sealed class RequestFormSettingsConverter : global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Absences.Config.RequestFormSettingsDto, Jalbeno.Absences.Config.RequestFormSettings> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RequestFormSettingsConverter ( ) { }

      public override Jalbeno.Absences.Config.RequestFormSettings Invoke ( Jalbeno.Absences.Config.RequestFormSettingsDto x ) {
        // Reads the internal DescriptionFieldDto field directly, so a null argument fails here on
        // member access.
        return new Jalbeno.Absences.Config.RequestFormSettings ( x.DescriptionFieldDto.Convert ( ) );
      }

      internal static readonly RequestFormSettingsConverter Instance = new RequestFormSettingsConverter ( );
    }
  }
}
