using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data.Interfaces;
using Jalbeno.Framework.Extensions;


namespace Jalbeno.Data.Models
{
    /// <summary>
    /// Activity. One activity. Different views of the same activities (casts and activities) can be generated out of the activity data. All technical jobs
    /// and other activities are saved in this table.<br />
    /// </summary>
    public class Activity : IHasGetAttachments<ActivityAttachment>
    {
      /// <summary>
      /// Expression tree for check if an activity has a activity.category bigger then 1999. The type is the only way to find out if an activity is performance or a production meeting.
      /// </summary>
      public static Expression<Func<Activity, bool>> IsPerformanceExpression = x => (int)x.ActivityType.Category >= 2000;

      /// <summary>
      /// Func for check if an activity has a activity.category bigger then 1999. The type is the only way to find out if an activity is performance or a production meeting.
      /// </summary>
      public static Func<Activity, bool> IsPerformance = x =>
      {
        // This needs ActivityType loaded and throws otherwise, instead of reporting "not a
        // performance". IsPerformanceExpression above applies the same 2000 limit inside queries,
        // where no loading is needed.
        if (x.ActivityType == null)
            throw new ApplicationException("ActivityType is not loaded");
        return x.ActivityType.IsPerformance;
      };
      /// <summary>
      /// Returns the collection itself, not a copy.
      /// </summary>
      public IEnumerable<ActivityAttachment> GetAttachments()
      {
        return ActivityAttachments;
      }

      /// <summary>
      /// Represents the start time of the activity by combining the 'Date' and 'StartTime' columns from the 'Activity' table.
      /// </summary>
      [NotMapped]
      public DateTime Start
      {
        get
        {
          var date = Date;
          return date.ToDateTime(TimeOnly.MinValue).AddTime(StartTime);
        }

        // This also sets Date, which End reads as well, so moving Start moves the day of End.
        set
        {
          Date = DateOnly.FromDateTime(value);
          StartTime = value.Time();
        }
      }

      /// <summary>
      /// Represents the end time of the activity by combining the 'Date' and 'EndTime' columns from the 'Activity' table.
      /// </summary>
      [NotMapped]
      public DateTime End
      {
        // The rollover test compares full DateTime values. It only detects a span past midnight
        // while StartTime and EndTime share a date part, as New sets them. Example: 22:00 to 01:30
        // gives an End on the day after Date.
        get
        {
          //  If the end time is before the start time, assume it's for the next day            
          var date = EndTime < StartTime ? Date.AddDays(1) : Date;                    
          return date.ToDateTime(TimeOnly.MinValue).AddTime(EndTime);
        }

        // This also overwrites Date, which Start reads too, unless the value falls on the day after
        // Date with a time before StartTime; otherwise the assignment order decides the final Date.
        set
        {
          var time = value.Time();
          var day = DateOnly.FromDateTime(value);
          if (!(day == Date.AddDays(1) && time < StartTime))
            Date = day;
          EndTime = time;
        }

      }
      /// <summary>
      /// Returns the DisplayValue of an activity
      /// </summary>
      /// <param name="context"></param>
      /// <returns></returns>
      public string GetDisplayValue(JalbenoContext context)
      {

        // Builds the date, optional times, type short name, title and bracketed location. Each
        // reference not yet loaded is fetched through the context, one query each.
        string s = Date.ToString()!;
        if (PrintStartTime)
          s = s.AddWithSpace(StartTime.ToShortTimeString());
        if (PrintEndTime)
          s = s.Add(EndTime.ToShortTimeString(), "-");
        if (!context.Entry(this).Reference(x => x.ActivityType).IsLoaded)
          context.Entry(this).Reference(x => x.ActivityType).Load();
        s = s.AddWithSpace(ActivityType.ShortName);
        // Production and ActivityType must both be loaded before Title is read. Title throws
        // without Production, and it upper-cases via IsPerformance, which throws without
        // ActivityType.
        if (!context.Entry(this).Reference(x => x.Production).IsLoaded)
          context.Entry(this).Reference(x => x.Production).Load();
        s = s.AddWithSpace(Title);
        if (!context.Entry(this).Reference(x => x.Location).IsLoaded)
          context.Entry(this).Reference(x => x.Location).Load();
        s = s.AddWithBrackets(Location.ShortName);
        return s;
      }

      /// <summary>
      /// Title of the linked production of an activity.
      /// </summary>
      [NotMapped]
      public string Title
      {
        get
        {
          if (Production == null)
            throw new ApplicationException("Production is not loaded");
          // For ProductionType 5 the title comes from ArtisticNote (empty when null) instead of
          // the production. Performances are returned in upper case.
          var title = Production.ProductionType == 5 ? ArtisticNote ?? string.Empty : Production.Title;
          return IsPerformance(this) ? title.ToUpper() : title;
        }
      }

      /// <summary>
      /// return the artistc note of an activity else Title of the linked production of an activity..
      /// </summary>
      [NotMapped]
      public string EffectiveArtisticNote
      {
        get
        {
          if (Production == null)
            throw new ApplicationException("Production is not loaded");
          // Counterpart to Title: for ProductionType 5 the note already serves as the title, so an
          // empty string is returned to keep it from appearing twice. Otherwise this returns
          // ArtisticNote, which may be null.
          return Production.ProductionType == 5 ? string.Empty : ArtisticNote;
        }
      }


      /// <summary>
      /// Wird intern verwended wenn activities from archive erzeugt werden.
      /// </summary>
      /// <param name="activityId"></param>
      /// <param name="productionId"></param>
      /// <param name="activityTypeId"></param>
      /// <param name="activityStatusId"></param>
      /// <param name="date"></param>
      /// <param name="startTime"></param>
      /// <param name="endTime"></param>
      /// <returns></returns>
      public static Activity New(int activityId, int productionId, int activityTypeId, int activityStatusId, DateOnly date, TimeOnly startTime, TimeOnly endTime)
      {
        // Start and end times are stored as DateTimes on the given date, which the End getter
        // relies on when comparing them. Everything else, LocationId included, keeps its default.
        return new Activity
        {
          ActivityId = activityId,
          ProductionId = productionId,
          ActivityTypeId = activityTypeId,
          ActivityStatusId = activityStatusId,
          Date = date,
          StartTime = date.ToDateTime(startTime),
          EndTime = date.ToDateTime(endTime)
        };
      }

      public int ActivityId { get; set; }

      public int ProductionId { get; set; }

      public DateOnly Date { get; set; }

      /// <summary>
      /// A full DateTime, although Date holds the day; Start and End combine the two.
      /// </summary>
      public DateTime StartTime { get; set; }

      public DateTime EndTime { get; set; }

      public int LocationId { get; set; }

      public int ActivityTypeId { get; set; }

      public string ArtisticNote { get; set; }

      public string TechnicalNote { get; set; }

      public bool PrintEndTime { get; set; }

      public bool PrintStartTime { get; set; }

      public int ActivityStatusId { get; set; }

      public int? LinkedActivityId { get; set; }

      public DateTime Lm { get; set; }

      public int? Um { get; set; }

      public bool IsSecret { get; set; }

      public DateTime Lc { get; set; }

      public int? Uc { get; set; }

      public int? CreateCountDownId { get; set; }

      public bool? IsTimeSpan { get; set; }

      public bool IsExtraPayLiable { get; set; }

      public int VariantId { get; set; }

      public virtual ActivityDetail ActivityDetail { get; set; }

      public virtual ActivityStatus ActivityStatus { get; set; }

      public virtual ActivityType ActivityType { get; set; }

      public virtual CountDown CreateCountDown { get; set; }

      public virtual Activity LinkedActivity { get; set; }

      public virtual Location Location { get; set; }

      public virtual Production Production { get; set; }

      public virtual Variant Variant { get; set; }

      public virtual ICollection<ActivitiesResourceObject> ActivitiesResourceObjects { get; set; } = new List<ActivitiesResourceObject>();

      public virtual ICollection<ActivityAttachment> ActivityAttachments { get; set; } = new List<ActivityAttachment>();

      public virtual ICollection<ActivityCost> ActivityCosts { get; set; } = new List<ActivityCost>();

      public virtual ICollection<ActivityDepartmentDatum> ActivityDepartmentData { get; set; } = new List<ActivityDepartmentDatum>();

      public virtual ICollection<ActivityProductionFieldData> ActivityProductionFieldData { get; set; } = new List<ActivityProductionFieldData>();

      public virtual ICollection<ActivityScene> ActivityScenes { get; set; } = new List<ActivityScene>();

      public virtual ICollection<ActivitySubscription> ActivitySubscriptions { get; set; } = new List<ActivitySubscription>();

      public virtual ICollection<Cast> Casts { get; set; } = new List<Cast>();

      public virtual ICollection<Activity> InverseLinkedActivity { get; set; } = new List<Activity>();

      public virtual ICollection<JourneyTimetable> JourneyTimetables { get; set; } = new List<JourneyTimetable>();

      public virtual ICollection<MeasureTypesInActivity> MeasureTypesInActivities { get; set; } = new List<MeasureTypesInActivity>();

      public virtual ICollection<ProjectTaskDependency> ProjectTaskDependencyPredecessorActivities { get; set; } = new List<ProjectTaskDependency>();

      public virtual ICollection<ProjectTaskDependency> ProjectTaskDependencySuccessorActivities { get; set; } = new List<ProjectTaskDependency>();

      public virtual ICollection<TechnicalJob> TechnicalJobs { get; set; } = new List<TechnicalJob>();
    }
}
