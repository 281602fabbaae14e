/*
 * Checks that an absence approval graph has at least one approval node.
 * validateAtLeastOneApprovalNode runs a shared filter over the graph's node list, keeping only
 * nodes whose details are the approval case. It returns an F# Result: Ok with unit when any node
 * remains, or Error with a fixed message key when none do. The filter keeps no state, so one
 * static instance serves every call.
 */
namespace Absents {
using System;
using System.Diagnostics;
using global::Microsoft.FSharp.Core;
using global::Microsoft.FSharp.Collections;

  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class AbsentApprovalGraphModule {
    public static FSharpResult<Unit, string> validateAtLeastOneApprovalNode(AbsentApprovalGraph wf) {
      // ListModule.Choose keeps each node for which the filter returns Some, drops each None, and
      // keeps the original order.
      FSharpList<global::Absents.AbsentApprovalNode> approvalNodes = ListModule.Choose<global::Absents.AbsentApprovalNode, global::Absents.AbsentApprovalNode>(ApprovalNodeFilter.Instance, wf.nodes);
      if (SeqModule.IsEmpty<global::Absents.AbsentApprovalNode>(approvalNodes)) {
        // The error is a key string, not display text. A graph with an empty node list also ends
        // up here.
        return Microsoft.FSharp.Core.FSharpResult<Unit, string>.NewError("ConfigurationInvalid_NoApprovalNodes");
      } else {
        return Microsoft.FSharp.Core.FSharpResult<Unit, string>.NewOk((Unit)null);
      }
    }

    [global::System.Serializable()]
    internal sealed class ApprovalNodeFilter : FSharpFunc<global::Absents.AbsentApprovalNode, FSharpOption<global::Absents.AbsentApprovalNode>> {
      [DebuggerNonUserCode()]
      internal ApprovalNodeFilter() {
      }

      public override FSharpOption<global::Absents.AbsentApprovalNode> Invoke(global::Absents.AbsentApprovalNode x) {
        if (x.details.IsApproval) {
          return new FSharpOption<global::Absents.AbsentApprovalNode>(x);
        } else {
          // A null FSharpOption is F#'s None, so Choose drops this node.
          return null;
        }
      }

      internal readonly static ApprovalNodeFilter Instance = new ApprovalNodeFilter();
    }
  }
}
