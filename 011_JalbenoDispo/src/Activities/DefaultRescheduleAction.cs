/*
 * Applies the reschedule parameters to each selected activity in place: each target field that is
 * set overwrites the activity's value, and unset fields leave it unchanged. The work happens
 * lazily as the result is enumerated, and each activity is yielded after its changes. Times are
 * set as a time of day on the activity's date, and a target duration takes precedence over start
 * and end times. Notes are replaced or appended depending on TargetAppendTextToNote.
 */
using System.Collections.Generic;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Activities
{
  public class DefaultRescheduleAction : RescheduleActionBase
  {
    public DefaultRescheduleAction(IActivityViewService activityViewService, IUserService userService)
      : base(activityViewService, userService)
    {
    }

    public override string Caption => Resources.DefaultRescheduleAction_Caption;

    protected override IEnumerable<ts_DataActivity> GetRescheduledActivities(IEnumerable<ts_DataActivity> activities, RescheduleActivitiesParameter parameter)
    {
      foreach (var act in activities)
      {
        if (parameter.TargetActivityType != null)
          act.ActivityType = parameter.TargetActivityType;

        if (parameter.TargetIsStartTimePrinted != null)
          act.PrintStartTime = parameter.TargetIsStartTimePrinted.Value;

        if (parameter.TargetIsEndTimePrinted != null)
          act.PrintEndTime = parameter.TargetIsEndTimePrinted.Value;

        if (parameter.TargetProduction != null)
          act.Production = parameter.TargetProduction;

        if (parameter.TargetStage != null)
          act.Stage = parameter.TargetStage;

        if (parameter.TargetStatus != null)
          act.ActivityStatus = parameter.TargetStatus;

        // Unlike the copy action, this moves the existing activity itself into the target variant.
        if (parameter.CopyTargetVariant != null)
          act.Variant = parameter.CopyTargetVariant;

        if (parameter.TargetIsPrivate != null)
          act.IsSecret = parameter.TargetIsPrivate.Value;

        // A duration keeps the start and moves the end; any start and end times in the parameter
        // are then ignored.
        if (parameter.TargetDuration != null)
        {
          // Dauer wird geändert
          act.End = act.Start.Add(parameter.TargetDuration.Value);
        }
        else
        {
          // Ende oder Startzeit werden geändert
          var origDuration = act.End - act.Start;

          if (parameter.TargetEndTime != null)
          {
            // Ende wird geändert
            act.End = act.Date.Add(parameter.TargetEndTime.Value);

            if (parameter.TargetStartTime != null)
            {
              // Start wird geändert
              act.Start = act.Date.Add(parameter.TargetStartTime.Value);
            }
            else if (parameter.TimeAdjustment == ts_DataApplyTimeAdjustmentType.End)
            {
              // Start wird nach Dauer verschoben
              var ts = parameter.TargetEndTime.Value.Subtract(origDuration);
              // Wraps a negative time of day back into the day. Example: an end of 01:00 with a
              // duration of 2 h gives -01:00, and adding 24 h makes 23:00 the start time on the
              // activity's date.
              if (ts.Ticks < 0)
                ts = ts.Add(new System.TimeSpan(24, 0, 0));
              act.Start = act.Date.Add(ts);
            }
          }
          else if (parameter.TargetStartTime != null)
          {
            // Start wird geändert
            act.Start = act.Date.Add(parameter.TargetStartTime.Value);

            // Without the End adjustment only the start moves, so the duration changes.
            if (parameter.TimeAdjustment == ts_DataApplyTimeAdjustmentType.End)
            {
              // Ende wird nach Dauer verschoben
              act.End = act.Start.Add(origDuration);
            }
          }
        }

        if (parameter.TargetShortNote != null)
          act.ArtisticNote = parameter.TargetAppendTextToNote ? act.ArtisticNote.AddWithSpace(parameter.TargetShortNote) : parameter.TargetShortNote;

        if (parameter.TargetTechnicalNote != null)
          act.TechnicalNote = parameter.TargetAppendTextToNote ? act.TechnicalNote.AddWithSpace(parameter.TargetTechnicalNote) : parameter.TargetTechnicalNote;

        if (parameter.TargetLongNote != null)
          act.LongNote = parameter.TargetAppendTextToNote ? act.LongNote.AddWithSpace(parameter.TargetLongNote) : parameter.TargetLongNote;

        yield return act;
      }
    }

    public override RescheduleUiMode UiMode => RescheduleUiMode.Default;
  }
}
