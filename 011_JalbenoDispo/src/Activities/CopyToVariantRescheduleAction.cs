/*
 * Copies selected activities into another variant as a reschedule action. Run refuses a missing
 * target, or a target equal to the source variant, and then hands over to the base Run;
 * GetRescheduledActivities produces the copies. The copies are made lazily as the result is
 * enumerated. Each copy gets the target variant and new subscription rows, is saved, and is stored
 * under its source id so that later children can link to their parent's copy. OrderParentsFirst
 * and GetDepth give the order that makes this lookup work.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;

namespace Jalbeno.Dispo.Activities
{
  public class CopyToVariantRescheduleAction : RescheduleActionBase
  {
    /// <summary>
    /// Creates the copy of each source activity.
    /// </summary>
    private readonly IActivityService m_activityService;
    private readonly System.Lazy<ts_DataActivitySubscription_C> m_lazySubscriptionDAL;

    public CopyToVariantRescheduleAction(IActivityViewService activityViewService, IActivityService activityService, IUserService userService)
      : base(activityViewService, userService)
    {
      m_activityService = activityService;
      // The subscription data access object is built only when the first subscription is copied,
      // so a run that copies no subscriptions never creates it.
      m_lazySubscriptionDAL = new System.Lazy<ts_DataActivitySubscription_C>(() => new ts_DataActivitySubscription_C(ts_evt.aktConnection, -1));
    }

    public override string Caption => Resources.CopyToVariantRescheduleAction_Caption;

    protected override IEnumerable<ts_DataActivity> GetRescheduledActivities(IEnumerable<ts_DataActivity> activities, RescheduleActivitiesParameter parameter)
    {
      // Without a target the iterator yields nothing; Run also refuses this case with a message.
      if (parameter.CopyTargetVariant == null)
        yield break;

      var parentDictionary = new Dictionary<int, ts_DataActivity>();
      // Ordering by depth in the hierarchy lets a parent be copied before its children, so the child
      // can find the parent's copy in the dictionary; activities without a parent in the input sort first.
      foreach (var act in OrderParentsFirst(activities))
      {
        // Activities already in the target variant are not copied, so they cannot act as the
        // parent for copies of their children.
        if (act.Variant == parameter.CopyTargetVariant)
          continue;

        var newAct = m_activityService.GetNewActivity(act, parameter.CopyCast);
        // A null from GetNewActivity skips the activity, and its children then get no parent link.
        if (newAct == null)
          continue;

        newAct.Variant = parameter.CopyTargetVariant;

        // Each subscription is recreated as a new row owned by the copy, pointing at the same
        // subscription as the source.
        foreach (var subScription in act.Subscriptions)
        {
          var newSubscription = m_lazySubscriptionDAL.Value.GetNew();
          newSubscription.Activity = newAct;
          newSubscription.Subscription = subScription.Subscription;
          newAct.Subscriptions.Add(newSubscription);
        }

        newAct.Save();
        // Add throws if the same ActivityId occurs twice in the input.
        parentDictionary.Add(act.ActivityId, newAct);

        // The parent link is set only when the parent was copied earlier in this run; a parent
        // outside the input, or one that was skipped, leaves the copy without a parent.
        if (act.ParentActivityId.HasValue && parentDictionary.TryGetValue(act.ParentActivityId.Value, out var parentActivity))
          newAct.ParentActivity = parentActivity;

        yield return newAct;
      }
    }

    /// <summary>
    /// Reads the input once into a list and indexes it by id, so that depth lookups stay within the
    /// given activities.
    /// </summary>
    private static IEnumerable<ts_DataActivity> OrderParentsFirst(IEnumerable<ts_DataActivity> activities)
    {
      var list = activities.ToList();
      var byId = new Dictionary<int, ts_DataActivity>();
      foreach (var a in list)
        byId[a.ActivityId] = a;
      // OrderBy is stable, so activities of equal depth keep their input order.
      return list.OrderBy(a => GetDepth(a, byId));
    }

    /// <summary>
    /// Counts how many ancestors of act are also in byId. Example: A without a parent, B under A
    /// and C under B give depths 0, 1 and 2; a parent id that is not in the set stops the count.
    /// The depth &lt; byId.Count bound ends the loop even if the parent ids form a cycle.
    /// </summary>
    private static int GetDepth(ts_DataActivity act, Dictionary<int, ts_DataActivity> byId)
    {
      var depth = 0;
      while (depth < byId.Count && act.ParentActivityId.HasValue && byId.TryGetValue(act.ParentActivityId.Value, out act))
        depth++;
      return depth;
    }

    public override RescheduleUiMode UiMode => RescheduleUiMode.CopyToVariant;

    public override OperationResult Run(IEnumerable<ts_DataActivity> activities, RescheduleActivitiesParameter parameter)
    {
      if (parameter.CopyTargetVariant == null)
        return OperationResult.Failed(Resources.CopyToVariantRescheduleAction_RunFailedNoTargetSelected);

      // The source is the filtered variant or, with no filter, the master variant; copying a
      // variant onto itself is refused.
      if ((parameter.VariantFilter ?? ts_DataVariant_C.GetMasterVariant()) == parameter.CopyTargetVariant)
        return OperationResult.Failed(Resources.CopyToVariantRescheduleAction_RunFailedSourceEqualsTargetText);

      return base.Run(activities, parameter);
    }
  }
}
