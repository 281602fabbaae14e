using System.Collections.Generic;
namespace f.l {
  internal static class Config {
    /// <summary>
    /// Orders two configs by reasons, then requestFormSettings, then admins, then modules, and
    /// stops at the first field that differs. The name, nodes and edges fields play no part in the
    /// ordering, so two configs that differ only there compare as 0 here, while ConfigEquals
    /// reports them as different.
    /// </summary>
    internal static int CompareConfigs ( Jalbeno.Absences.Config.AbsentApprovalConfigDto this2, Jalbeno.Absences.Config.AbsentApprovalConfigDto obj, global::Microsoft.FSharp.Core.Unit unitVar ) {
      var num = 0;
      var comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
      var objTemp = this2.reasons;
      var objTemp2 = obj.reasons;
      num = objTemp.CompareTo ( objTemp2, comp );
      if (num < 0)
        return num;
      if (num > 0)
        return num;
      comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
      var objTemp3 = this2.requestFormSettings;
      var objTemp4 = obj.requestFormSettings;
      var num2 = objTemp3.CompareTo ( objTemp4, comp );
      if (num2 < 0)
        return num2;
      if (num2 > 0)
        return num2;
      comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
      var fSharpList = this2.admins;
      var objTemp5 = obj.admins;
      var num3 = fSharpList.CompareTo ( objTemp5, comp );
      if (num3 < 0)
        return num3;
      if (num3 > 0)
        return num3;
      comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
      var fSharpList2 = this2.modules;
      var objTemp6 = obj.modules;
      var result = fSharpList2.CompareTo ( objTemp6, comp );
      return result;
    }

    /// <summary>
    /// Uses the same field order as CompareConfigs, but with the caller's comparer. A positive n is
    /// returned unchanged and no field is read, so n = 3 gives 3. Only n &lt;= 0 leads to the
    /// field-by-field comparison.
    /// </summary>
    internal static int CompareConfigsWithComparer ( global::System.Collections.IComparer comp, Jalbeno.Absences.Config.AbsentApprovalConfigDto this2, Jalbeno.Absences.Config.AbsentApprovalConfigDto objTemp, int n, global::Microsoft.FSharp.Core.Unit unitVar ) {
      if (n <= 0) {
        var objTemp2 = this2.reasons;
        var objTemp3 = objTemp.reasons;
        int num = objTemp2.CompareTo ( objTemp3, comp );
        // The paired checks num >= 0 and num <= 0 together mean the fields are equal, so only then
        // does the comparison move on to the next field.
        if (num >= 0) {
          if (num <= 0) {
            var objTemp4 = this2.requestFormSettings;
            var objTemp5 = objTemp.requestFormSettings;
            var num2 = objTemp4.CompareTo ( objTemp5, comp );
            if (num2 >= 0) {
              if (num2 <= 0) {
                var fSharpList = this2.admins;
                var objTemp6 = objTemp.admins;
                var num3 = fSharpList.CompareTo ( objTemp6, comp );
                if (num3 >= 0) {
                  if (num3 <= 0) {
                    var fSharpList2 = this2.modules;
                    var objTemp7 = objTemp.modules;
                    var result = fSharpList2.CompareTo ( objTemp7, comp );
                    return result;
                  }

                  return num3;
                }

                return num3;
              }

              return num2;
            }

            return num2;
          }

          return num;
        }

        return num;
      }

      return n;
    }

    /// <summary>
    /// Folds the field hashes in the order modules, admins, requestFormSettings, reasons, edges,
    /// nodes, name. Each step computes acc = -1640531527 + (h + (acc &lt;&lt; 6) + (acc &gt;&gt;
    /// 2)). For example, with acc = 4 the shifts add 256 + 1 = 257 on top of h. Changing the field
    /// order changes every hash value. In the default unchecked context, int overflow wraps instead
    /// of throwing.
    /// </summary>
    internal static int GetConfigHashCode ( global::System.Collections.IEqualityComparer comp, Jalbeno.Absences.Config.AbsentApprovalConfigDto this2, global::Microsoft.FSharp.Core.Unit unitVar ) {
      var num = 0;
      var hashCode = this2.modules.GetHashCode ( comp );
      var num2 = -1640531527;
      var num3 = num;
      var num4 = 6;
      var num5 = num3;
      var num6 = 2;
      num = num2 + (hashCode + (num3 << num4) + (num5 >> num6));
      hashCode = this2.admins.GetHashCode ( comp );
      num2 = -1640531527;
      num3 = num;
      num4 = 6;
      num5 = num3;
      num6 = 2;
      num = num2 + (hashCode + (num3 << num4) + (num5 >> num6));
      hashCode = this2.requestFormSettings.GetHashCode ( comp );
      num2 = -1640531527;
      num3 = num;
      num4 = 6;
      num5 = num3;
      num6 = 2;
      num = num2 + (hashCode + (num3 << num4) + (num5 >> num6));
      hashCode = this2.reasons.GetHashCode ( comp );
      num2 = -1640531527;
      num3 = num;
      num4 = 6;
      num5 = num3;
      num6 = 2;
      num = num2 + (hashCode + (num3 << num4) + (num5 >> num6));
      hashCode = this2.edges.GetHashCode ( comp );
      num2 = -1640531527;
      num3 = num;
      num4 = 6;
      num5 = num3;
      num6 = 2;
      num = num2 + (hashCode + (num3 << num4) + (num5 >> num6));
      hashCode = this2.nodes.GetHashCode ( comp );
      num2 = -1640531527;
      num3 = num;
      num4 = 6;
      num5 = num3;
      num6 = 2;
      num = num2 + (hashCode + (num3 << num4) + (num5 >> num6));
      // A null name adds 0 at this step instead of throwing.
      if (this2.name != null)
        hashCode = this2.name.GetHashCode ( );
      else
        hashCode = 0;
      num2 = -1640531527;
      num3 = num;
      num4 = 6;
      num5 = num3;
      num6 = 2;
      num = num2 + (hashCode + (num3 << num4) + (num5 >> num6));
      var result = num;
      return result;
    }

    /// <summary>
    /// Checks name first with String.Equals, which is ordinal and treats two nulls as equal. It
    /// then checks the other six fields and short-circuits on the first mismatch. Unlike
    /// CompareConfigs, this also covers nodes and edges.
    /// </summary>
    internal static bool ConfigEquals ( Jalbeno.Absences.Config.AbsentApprovalConfigDto this2, Jalbeno.Absences.Config.AbsentApprovalConfigDto obj, global::System.Collections.IEqualityComparer comp, global::Microsoft.FSharp.Core.Unit unitVar ) {
      var strA = this2.name;
      var strB = obj.name;
      return global::System.String.Equals ( strA, strB ) && this2.nodes.Equals ( obj.nodes, comp ) && this2.edges.Equals ( obj.edges, comp ) && this2.reasons.Equals ( obj.reasons, comp ) && this2.requestFormSettings.Equals ( obj.requestFormSettings, comp ) && this2.admins.Equals ( obj.admins, comp ) && this2.modules.Equals ( obj.modules, comp );
    }

    /// <summary>
    /// Maps a graph node to its id. It holds no state, so a single shared Instance is enough.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NodeIdSelector : global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Absences.Config.GraphNode<Jalbeno.Absences.Config.AbsentApprovalConfigNodeDetails>, global::Absents.AbstractWorkflow.NodeId> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal NodeIdSelector ( ) { }

      public override global::Absents.AbstractWorkflow.NodeId Invoke ( Jalbeno.Absences.Config.GraphNode<Jalbeno.Absences.Config.AbsentApprovalConfigNodeDetails> _arg1 ) {
        return _arg1.id;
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
        if (x.details.IsTrigger)
          return true;
        return false;
      }

      internal static readonly RootNodeFilter Instance = new RootNodeFilter ( );
    }

    /// <summary>
    /// Only DescriptionFieldDto is read from the DTO; the result is built from its converted value
    /// alone.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RequestFormSettingsConverter : global::Microsoft.FSharp.Core.FSharpFunc<Jalbeno.Absences.Config.RequestFormSettingsDto, Jalbeno.Absences.Config.RequestFormSettings> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RequestFormSettingsConverter ( ) { }

      public override Jalbeno.Absences.Config.RequestFormSettings Invoke ( Jalbeno.Absences.Config.RequestFormSettingsDto x ) {
        var requestFormSettings = new Jalbeno.Absences.Config.RequestFormSettings ( x.DescriptionFieldDto.Convert ( ) );
        return requestFormSettings;
      }

      internal static readonly RequestFormSettingsConverter Instance = new RequestFormSettingsConverter ( );
    }
  }
}
