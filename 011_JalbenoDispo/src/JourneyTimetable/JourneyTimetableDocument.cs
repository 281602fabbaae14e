/*
 * Holds the activities of one journey timetable as a read-only list. The list is built lazily the
 * first time Activities is read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Dispo.JourneyTimetable;

public class JourneyTimetableDocument
{
  private readonly Lazy<ReadOnlyCollection<ts_DataActivity>> m_activities;

  public JourneyTimetableDocument(IEnumerable<ts_DataActivity>  activities)
  {
    // The source is enumerated only once, on the first read, so later changes to it are not seen.
    // A null source fails only at that point.
    m_activities = new Lazy<ReadOnlyCollection<ts_DataActivity>>(() =>  new ReadOnlyCollection<ts_DataActivity>(
      activities.ToList()));
  }

  public ReadOnlyCollection<ts_DataActivity> Activities => m_activities.Value;
}
