using f.l;
namespace AbsenceApprovalHelpers {
  internal static partial class WorkflowComparers {
    /// <summary>
    /// Captures one user's department and work area ids. It reports whether a configured id appears
    /// in the list of the same kind. A work area id is never matched against departments, and a
    /// department id is never matched against work areas. An empty list always gives false.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DepartmentOrWorkareaFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.DepartmentIdOrWorkAreaId,bool> {
      public global::Microsoft.FSharp.Collections.FSharpList<int> userDepartmentIds;

      public global::Microsoft.FSharp.Collections.FSharpList<int> userWorkareaIds;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DepartmentOrWorkareaFilter ( global::Microsoft.FSharp.Collections.FSharpList<int> userDepartmentIds, global::Microsoft.FSharp.Collections.FSharpList<int> userWorkareaIds ) {
        this.userDepartmentIds = userDepartmentIds;
        this.userWorkareaIds = userWorkareaIds;
      }

      public override bool Invoke ( global::Absents.DepartmentIdOrWorkAreaId _arg3 ) {
        if (_arg3 is global::Absents.DepartmentIdOrWorkAreaId.WorkAreaId) {
          var tempVar = (global::Absents.DepartmentIdOrWorkAreaId.WorkAreaId)_arg3;
          var item = tempVar.item;
          var exists = WorkflowComparers.ContainsWorkareaId<int> ( item, item, userWorkareaIds );
          return exists;
        }
        else {
          // Any value that is not WorkAreaId is cast to DepartmentId. A case of any other kind
          // makes the cast throw InvalidCastException.
          var tempVar2 = (global::Absents.DepartmentIdOrWorkAreaId.DepartmentId)_arg3;
          var item2 = tempVar2.item;
          var exists2 = WorkflowComparers.ContainsDepartmentId<int> ( item2, item2, userDepartmentIds );
          return exists2;
        }
      }
    }
  }
}
