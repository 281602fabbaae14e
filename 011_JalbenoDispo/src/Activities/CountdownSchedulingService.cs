/*
 * Runs countdown scheduling for a list of activities in the background and reports progress and
 * results through two events. ScheduleCountdowns starts a task that makes two passes over the
 * models. The first pass deletes, recreates or adds tasks as the chosen type model says, and the
 * second checks the countdown sub-activities and collects those that have check messages. Each
 * pass restarts the shared counter m_current, so progress runs from 0 to 100 twice before
 * ScheduleCountdownsFinished carries the collected check objects. In save mode the passes run in
 * sequence; otherwise they run in parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Activities
{
  /// <inheritdoc />
  public class CountdownSchedulingService : ICountdownSchedulingService
  {
    /// <inheritdoc />
    public event StatusChangedEventHandler ScheduleCountdownsStatusChanged;

    /// <inheritdoc />
    public event StatusChangedEventHandler ScheduleCountdownsFinished;
    private readonly IActivityService m_activityService;
    private readonly ICountDownManager m_countDownManager;
    private readonly IActivityViewService m_activityViewService;
    /// <summary>
    /// Shared progress counters: m_total is set on each call, and m_current is advanced by each
    /// model in both passes.
    /// </summary>
    private int m_current;
    private int m_total;

    public CountdownSchedulingService(IActivityService activityService, IActivityViewService activityViewService, ICountDownManager countDownManager)
    {
      m_activityService = activityService;
      m_activityViewService = activityViewService;
      m_countDownManager = countDownManager;
    }

    /// <inheritdoc />
    public IEnumerable<CountdownSchedulingModel> GetSchedulingModels(IEnumerable<ts_DataActivity> activities)
    {
      // Deferred: a new set of models is built each time the result is enumerated.
      return activities.Select(a => new CountdownSchedulingModel(a));
    }

    /// <inheritdoc />
    public void ScheduleCountdowns(IList<CountdownSchedulingModel> models, bool saveMode)
    {
      // status muss mit dem Fortschritt angezeigt werden, deshalb threading
      m_total = models.Count;

      // The task is started but not awaited, so the method returns at once and the events are
      // raised on a worker thread; handlers that touch UI controls have to switch threads
      // themselves.
      var task = new Task(() =>
      {
        var objects = new List<ICheckObjects>();

        m_current = 0;
        if (saveMode)
          models.ForEach(ScheduleCountdown);
        else 
          models.AsParallel().ForAll(ScheduleCountdown);

        m_current = 0;
        if (saveMode)
          models.ForEach(m => objects.AddRange(CheckScheduledCountdown(m)));
        else
          models.AsParallel().ForAll(m =>
          {
            var checkObjects = CheckScheduledCountdown(m);
            // List<T> is not thread-safe, so parallel additions are serialised by locking the list
            // itself.
            lock (objects)
              objects.AddRange(checkObjects);
          });

        OnScheduleCountdownsFinished(objects);
      });

      task.Start();
    }

    private IEnumerable<ICheckObjects> CheckScheduledCountdown(CountdownSchedulingModel model)
    {
      m_current++;
      // Example: with 3 models, the second call reports 2 * 100 / 3 = 66 percent, because integer
      // division rounds down.
      OnScheduleCountdownsStatusChanged(m_current * 100 / m_total);
      var countdowns = model.Activity.Countdowns
        .SelectMany(CheckScheduledCountdownActivity)
        .ToList();
      return countdowns;
    }

    private IList<ICheckObjects> CheckScheduledCountdownActivity(ts_DataActivity a)
    {
      var chkAct = m_activityService.GetActivityCheckObject(a);
      m_activityService.CheckActivity(a, chkAct, null, false, null, false);

      // A check without messages is saved at once, and nothing is returned for it.
      if (chkAct.Messages.Count == 0)
      {
        chkAct.Data.Save();
        return new List<ICheckObjects>(0);
      }

      // Only checks with messages get apply and reject handlers, and those checks go into the list
      // passed with the finished event.
      chkAct.PerformApply += chkItem_PerformApply;
      chkAct.PerformReject += chkItem_PerformReject;

      return new List<ICheckObjects> { chkAct };
    }

    private void ScheduleCountdown(CountdownSchedulingModel model)
    {
      m_current++;
      OnScheduleCountdownsStatusChanged(m_current * 100 / m_total);

      // Models without a type model are counted for progress but otherwise skipped.
      if (model.CountDownType == null)
        return;

      switch (model.CountDownType.ContDownAction)
      {
        case CountdownSchedulingTypeModel.ContDownActions.CreateTasks:
          // TaskOwnerGroup is null for the neutral tasks entry and set for an owner group entry;
          // the save error message is discarded.
          m_countDownManager.AddTechnicalJobs(model.Activity, null, model.CountDownType.TaskOwnerGroup);
          string errMsg;
          model.Activity.Save(out errMsg);
          break;

        case CountdownSchedulingTypeModel.ContDownActions.DeleteCountDownsAndTasks:
        case CountdownSchedulingTypeModel.ContDownActions.CreateCountDownsAndTasks:
          // Both actions first remove the existing sub-activities; delete stops there, and create
          // then rebuilds them from the chosen countdown type.
          model.Activity.DeleteSubActivities();

          if (model.CountDownType.ContDownAction == CountdownSchedulingTypeModel.ContDownActions.DeleteCountDownsAndTasks)
            break;

          // neu anlegen
          m_activityViewService.CreateAndSaveCountdownActivitiesAndTasks(model.Activity, model.CountDownType.CountDownType);
          break;
        case CountdownSchedulingTypeModel.ContDownActions.Nothing:
          break;
        default:
          // Any other enum value throws inside the task.
          throw new ArgumentOutOfRangeException();
      }
    }

    private void OnScheduleCountdownsStatusChanged(int percent)
    {
      ScheduleCountdownsStatusChanged?.Invoke(this, new StatusChangedEventArgs(string.Empty, percent, null));
    }

    private void OnScheduleCountdownsFinished(IList<ICheckObjects> objects)
    {
      ScheduleCountdownsFinished?.Invoke(this, new StatusChangedEventArgs(string.Empty, 100, objects));
    }

    /// <inheritdoc />
    public IEnumerable<CountdownSchedulingTypeModel> GetTypeModels(IEnumerable<ts_DataCountDownType> countDownTypes, IEnumerable<ts_DataOwnerGroup> taskOwnerGroup)
    {
      // The result is ordered as: do not schedule, delete, one entry per countdown type, the
      // neutral tasks entry, then one entry per owner group. Example: 2 countdown types and 1
      // owner group give 6 entries; the two Insert(0) calls run in reverse order, so the false
      // entry ends up first.
      var models = countDownTypes.Select(cdt => new CountdownSchedulingTypeModel(cdt)).ToList();
      models.Add(new CountdownSchedulingTypeModel()); // neutraler model
      models.AddRange(taskOwnerGroup.Select(n => new CountdownSchedulingTypeModel(n)));
      models.Insert(0, new CountdownSchedulingTypeModel(true));
      models.Insert(0, new CountdownSchedulingTypeModel(false));

      return models;
    }

    #region Event Handler
    private bool chkItem_PerformReject(object sender, PerformActionEventArgs<ts_DataActivity> e)
    {
      // Reject deletes the checked countdown activity and returns the result of Delete.
      return e.Data.Delete();
    }

    private bool chkItem_PerformApply(object sender, PerformActionEventArgs<ts_DataActivity> e)
    {
      // Apply keeps the activity, sets it to the default optional status and saves it, then
      // reports success.
      e.Data.ActivityStatus = ts_DataActivityStatus_C.GetDefaultOptionalStatus();
      e.Data.Save();
      return true;
    }
    #endregion
  }
}
