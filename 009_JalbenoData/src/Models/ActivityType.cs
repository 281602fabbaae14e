using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;
using Jalbeno.DataTypes.Enums;
namespace Jalbeno.Data.Models
{
  /// <summary>
  /// How activities are classed and drawn. The flags and colours below are derived on read and not
  /// stored.
  /// </summary>
  public class ActivityType
  {

    /// <summary>
    /// Returns true if activitytype is performance or young artist performance.
    /// </summary>
    [NotMapped]
    public bool IsPerformance
    {
      get
      {
        // The thresholds nest: a Category value of 2000 or more is a performance, and 1300 or more
        // is a public event, so every performance also counts as a public event.
        // Activity.IsPerformanceExpression repeats the 2000 limit for database queries and has to
        // change together with this one.
        return (int)Category >= 2000;
      }
    }

    /// <summary>
    /// Returns true if activitytype is performance (no matter if intern or not), young artist performance or a public event.
    /// </summary>
    [NotMapped]
    public bool IsPublicEvent
    {
      get
      {
        return (int)Category >= 1300;       
      }
    }

    /// <summary>
    /// Returns the Backgroundcolor of the activitytype
    /// </summary>
    [NotMapped]
    public Color? BackColorColor
    {
      get
      {
        // A missing colour yields null rather than a default colour, so callers choose their own
        // fallback.
        if (!BackColor.HasValue)
        {
          return null;
        }
        // BackColor and ForeColor are Win32 colour integers in the byte order 0x00BBGGRR, which
        // FromWin32 expects. For example, 255 is red, not the blue an ARGB reading would give.
        return ColorTranslator.FromWin32(BackColor.Value);
      }
    }

    /// <summary>
    /// Returns the Foregroundcolor of the activitytype
    /// </summary>
    [NotMapped]
    public Color? ForeColorColor
    {
      get
      {
        if (!ForeColor.HasValue)
        {
          return null;
        }
        // Same Win32 colour encoding as BackColor.
        return ColorTranslator.FromWin32(ForeColor.Value);
      }
    }

    /// <summary>
    /// Auto generated primary key.
    /// </summary>
    public int ActivityTypeId { get; set; }

    /// <summary>
    /// The short name of the ActivityType. Defines the abbreviation that are shown in the calendar. To change the abbreviation of an activity type without losing a proper display of activities in the past 
    /// you may create a new activity type with the same name change and change the activity type of all activities of the old activity type to the new one.
    /// </summary>
    public string ShortName { get; set; }
    /// <summary>
    /// The regular name of the ActivityType. Defines the abbreviation that are shown in the calendar. To change the abbreviation of an activity type without losing a proper display of activities in the past 
    /// you may create a new activity type with the same name change and change the activity type of all activities of the old activity type to the new one.
    /// </summary>
    public string Name { get; set; }

    public short? Sort { get; set; }

    public int? PremSort { get; set; }

    public string ShortPrintName { get; set; }

    public string PrintName { get; set; }

    /// <summary>
    /// Used for generating statistics. Just mark the ones you want to have counted with a value smaller then 4 (see below).
    /// </summary>
    public float? PlanArt { get; set; }

    public bool DefaultPrintStartTime { get; set; }

    public bool DefaultPrintEndTime { get; set; }

    public TimeOnly? DefaultRehearsalStartTimeMorning { get; set; }

    public TimeOnly? DefaultRehearsalStartTimeEvening { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public bool NoOverlap { get; set; }

    public bool LfdNr { get; set; }

    /// <summary>
    /// The background color in the calendar view.
    /// </summary>
    public int? BackColor { get; set; }

    /// <summary>
    /// 15: performance 12: anproben 13: (KS2-Proben 14: öffentliche Probe
    /// </summary>
    public int Module { get; set; }

    /// <summary>
    /// true for performance like type ActvityTypes
    /// </summary>
    public bool CountDownTyp { get; set; }

    public string ShortNameEn { get; set; }

    public string NameEn { get; set; }

    /// <summary>
    /// Foreground color in the calendar view. 
    /// </summary>
    public int? ForeColor { get; set; }

    /// <summary>
    /// Default minutes to use for a stage rehearsal for a new performance added to a production. 
    /// The activity type Vorstellung (id = 1) and Vorstellung (Jugendclub) (id = 19) have to be set. There are programmed rules that all other performance-like ActivityType will pick the value for the rehearsal duration to copy from their main ActivityType.
    /// </summary>
    public int? DefaultRehearsalDurationMorning { get; set; }

    /// <summary>
    /// Default minutes to use for a stage rehearsal for a new performance added to a production. The value is used to pre-schedule stage rehearsal for Vorstellung (id = 1).
    /// </summary>
    public int? DefaultRehearsalDurationEvening { get; set; }

    /// <summary>
    /// Means Archived.
    /// </summary>
    public bool IsInactive { get; set; }

    /// <summary>
    /// Informs which occations will be counted for the new count down.
    /// 1: Performance
    /// 2: Rehearsals
    /// 3: Numbers of ...: e.g. if you want to count the numbers of premieres for the season
    /// 4: dress rehearsals 
    /// 5: orchestra rehearsals
    /// 6: finals 
    /// 999: No count down
    /// </summary>
    public int? UseCountDownTypeId { get; set; }

    /// <summary>
    /// True if ActivityType have a setup and rehearsal time more then one time
    /// </summary>
    public bool UseSetupTimes { get; set; }

    /// <summary>
    /// True if we want to count the stageRehearsal of an activity as a stage rehearsal
    /// </summary>
    public bool CountAsStageRehearsal { get; set; }

    /// <summary>
    /// True if we want to create a journeytimetable (Tourpaer) for the activity type
    /// </summary>
    public bool UseJourneyTimetable { get; set; }

    /// <summary>
    /// Only the numeric value of Category matters to IsPerformance and IsPublicEvent. Renumbering
    /// ActivityTypeCategory members changes which types count as performances or public events.
    /// </summary>
    public ActivityTypeCategory Category { get; set; }

    public short? KatNr { get; set; }

    public bool IsMileStone { get; set; }

    /// <summary>
    /// Navigation for UseCountDownTypeId.
    /// </summary>
    public virtual CountDownType UseCountDownType { get; set; }

    public virtual ICollection<Activity> Activities { get; set; } = new List<Activity>();

    public virtual ICollection<ActivityTypeGroup> ActivityTypeGroups { get; set; } = new List<ActivityTypeGroup>();

    public virtual ICollection<ActivityTypeResourceType> ActivityTypeResourceTypes { get; set; } = new List<ActivityTypeResourceType>();

    public virtual ICollection<CastRule> CastRules { get; set; } = new List<CastRule>();

    public virtual ICollection<CountDown> CountDownActivityTypes { get; set; } = new List<CountDown>();

    public virtual ICollection<CountDown> CountDownForActivityTypes { get; set; } = new List<CountDown>();

    public virtual ICollection<ProjectTaskType> ProjectTaskTypes { get; set; } = new List<ProjectTaskType>();
  }
}
