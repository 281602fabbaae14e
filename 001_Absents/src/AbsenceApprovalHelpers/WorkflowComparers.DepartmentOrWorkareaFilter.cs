/*
 * Turns a configured department-or-work-area condition into a predicate over one user's ids. The
 * filter keeps both of the user's id lists. On each call it tests the configured id only against
 * the list that matches its case, using the list scans defined with the condition matchers.
 */
namespace AbsenceApprovalHelpers {
  internal static partial class WorkflowComparers {
    [global::System.Serializable]
    internal sealed class DepartmentOrWorkareaFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.DepartmentIdOrWorkAreaId,bool> {
      public global::Microsoft.FSharp.Collections.FSharpList<int> userDepartmentIds;

      public global::Microsoft.FSharp.Collections.FSharpList<int> userWorkareaIds;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DepartmentOrWorkareaFilter ( global::Microsoft.FSharp.Collections.FSharpList<int> userDepartmentIds, global::Microsoft.FSharp.Collections.FSharpList<int> userWorkareaIds ) {
        this.userDepartmentIds = userDepartmentIds;
        this.userWorkareaIds = userWorkareaIds;
      }

      public override bool Invoke ( global::Absents.DepartmentIdOrWorkAreaId configured ) {
        // A work-area id is never checked against department ids, or the other way round. So a
        // user in department 5 with no work areas fails a WorkAreaId 5 condition. Any value that
        // is not a WorkAreaId is read as a DepartmentId.
        if (configured is global::Absents.DepartmentIdOrWorkAreaId.WorkAreaId) {
          var workAreaId = ((global::Absents.DepartmentIdOrWorkAreaId.WorkAreaId)configured).item;
          return WorkflowComparers.ContainsWorkareaId<int> ( workAreaId, workAreaId, userWorkareaIds );
        }
        else {
          var departmentId = ((global::Absents.DepartmentIdOrWorkAreaId.DepartmentId)configured).item;
          return WorkflowComparers.ContainsDepartmentId<int> ( departmentId, departmentId, userDepartmentIds );
        }
      }
    }
  }
}
