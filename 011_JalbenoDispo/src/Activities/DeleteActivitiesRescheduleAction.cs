/*
 * Deletes the selected activities. GetRescheduledActivities passes them through unchanged, and the
 * overridden SaveChanges deletes each one instead of saving it.
 */
using System.Collections.Generic;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;

namespace Jalbeno.Dispo.Activities
{

  /// <summary>
  /// Löschen einer Aktivität
  /// </summary>
  public class DeleteActivitiesRescheduleAction : RescheduleActionBase
  {
    public DeleteActivitiesRescheduleAction(IActivityViewService activityViewService, IUserService userService) : base(activityViewService, userService)
    {
    }

    public override string Caption => Resources.DeleteActivitiesRescheduleAction_Caption;

    protected override IEnumerable<ts_DataActivity> GetRescheduledActivities(IEnumerable<ts_DataActivity> activities, RescheduleActivitiesParameter parameter)
    {
      return activities;
    }

    public override RescheduleUiMode UiMode => RescheduleUiMode.Delete;

    /// <summary>
    /// Each deletion is tried on its own, and an exception is swallowed, so the remaining
    /// activities are still deleted and no failure is reported.
    /// </summary>
    protected override void SaveChanges(IList<ts_DataActivity> rescheduledActivities)
    {
      foreach (var ts_DataActivity in rescheduledActivities)
      {
        try
        {
          ts_DataActivity.Delete();
        }
        catch
        {
          // ignored
        }
      }
    }
  }
}
