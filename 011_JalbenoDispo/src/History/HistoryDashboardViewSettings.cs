/*
 * Holds the filters for a history dashboard view: which kinds of change to show, the data source,
 * activity types and two period windows given as integer offsets. The constructor sets defaults.
 * Lists that have no default stay null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Jalbeno.DataClasses.Dispo.History;

namespace Jalbeno.Dispo.History;

public class HistoryDashboardViewSettings
{
    /// <summary>
    /// The defaults show new, changed, deleted and manual entries, hide old, own and irrelevant
    /// ones, and read from both sources.
    /// </summary>
    public HistoryDashboardViewSettings()
    {
        ShowNew = true;
        ShowChanged = true;
        ShowDeleted = true;
        ShowManual = true;
        ShowOld = false;
        ShowOwn = false;

        Source = CastOrActivities.Both;
        ActivityTypes = new List<string>();
        ShowIrrelevant = false;
        ActivityPeriodStartOffset = 0;
        ActivityPeriodEndOffset = 30;

        // The change window starts at -21 and has no end by default (null).
        ChangePeriodStartOffset = -21;
        ChangePeriodEndOffset = null;
    }

    public int? ActivityPeriodStartOffset { get; set; }
    public int? ActivityPeriodEndOffset { get; set; }

    /// <summary>
    /// Range allows only zero or negative values, so the change window never reaches past the
    /// reference point.
    /// </summary>
    [Range(Int32.MinValue, 0)]
    public int? ChangePeriodStartOffset { get; set; }

    [Range(Int32.MinValue, 0)]
    public int? ChangePeriodEndOffset { get; set; }

    public bool ShowNew { get; set; }
    public bool ShowChanged { get; set; }
    public bool ShowDeleted { get; set; }
    public bool ShowManual { get; set; }
    public bool ShowIrrelevant { get; set; }

    public bool ShowOld { get; set; }

    public bool ShowOwn { get; set; }

    public CastOrActivities Source { get; set; }

    public List<string> ActivityTypes { get; set; }

    /// <summary>
    /// These lists, like Production, get no default and stay null until they are set.
    /// </summary>
    public List<string> OwnerGroupNodes { get; set; }

    public List<string> Stages { get; set; }

    public int? Production { get; set; }

    public List<string> Genres { get; set; }
}
