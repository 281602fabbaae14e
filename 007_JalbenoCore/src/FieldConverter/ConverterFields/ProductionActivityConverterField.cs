using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
  public class ProductionActivityConverterField : ActivityConverterFieldBase<ts_DataProduction>
  {
    #region Constructors
    readonly Zeitraum m_period;

    public ProductionActivityConverterField(Zeitraum period)
      : base("activities")
    {
      m_period = period;
    }
    #endregion

    #region GetActivitiesBySettings
    protected override IEnumerable<ts_DataActivity> GetActivitiesBySettings(ts_DataProduction data, Core.FieldConverter.ConverterFieldSettings.ActivityConverterFieldInnerSetting innerSettings, ActivityFilter filter)
    {
      // A given filter is cloned so the changes below do not leak back to the caller.
      ActivityFilter activityFilter = filter != null ? (ActivityFilter)filter.Clone() : new ActivityFilter(m_period);

      // Unless the filter already targets exactly this production, it is narrowed to it and any id
      // list is dropped.
      if (activityFilter.Productions == null || activityFilter.Productions.Count() != 1 || !activityFilter.Productions.Contains(data))
      {
        activityFilter.Production = data;
        activityFilter.ProductionIds = null;
      }

      DatePeriod season = ProductionDates.ExpandPreRehearsalsSeason(DatePeriod.GetDatePeriodFromDateTimePeriod(activityFilter.Period), data);
      // When expanding for pre-rehearsals does not change the period, the production's own
      // activities are enough and no query is made.
      if (DatePeriod.GetDatePeriodFromDateTimePeriod(activityFilter.Period) == season)
      {
        IList<ts_DataActivity> activitiesByPeriod = data.GetActivitiesByPeriod(activityFilter.Period).Activities;

        if (!innerSettings.IncludeAllMultipartProductionParts)
          return activitiesByPeriod.Where(n => n.ProductionId == data.ProductionId).ToList();

        return activitiesByPeriod;
      }

      // The period was widened for pre-rehearsals, so the activities are loaded with a new query
      // over the wider period.
      activityFilter.Period = season.ToDate_DateTimePeriod();
      activityFilter.IncludeParentChildProductions = innerSettings.IncludeAllMultipartProductionParts;

      return new ts_DataActivity_C(ts_evt.aktConnection, activityFilter);
    }

    /// <summary>
    /// Returns null when no rehearsal or rehearsal start falls within the expanded period.
    /// </summary>
    public ts_DataActivity GetFirstRehearsal(ts_DataProduction data, DatePeriod period)
    {
      DatePeriod season = ProductionDates.ExpandPreRehearsalsSeason(period, data);

      return data.GetActivitiesByPeriod(season).Activities
                 .FirstOrDefault(n => n.ProductionId == data.ProductionId && n.ActivityType.ActivityTypeCategory.EqualsAny(Jalbeno.DataTypes.Enums.ActivityTypeCategory.Rehearsal, Jalbeno.DataTypes.Enums.ActivityTypeCategory.RehearsalStart));
    }
    #endregion

    #region GetActivitiesByFieldConverterParameter
    protected override IEnumerable<ts_DataActivity> GetActivitiesByFieldConverterParameter(ts_DataProduction data, ActivityFieldParameter activityFieldParameter)
    {
      IList<ts_DataActivityType> activityTypes = GetActivityTypes(activityFieldParameter);

      return GetActivities(data, activityTypes, m_period);
    }
    #endregion

    #region GetActivities
    [NotNull]
    static IEnumerable<ts_DataActivity> GetActivities(ts_DataProduction production, [CanBeNull] IEnumerable<ts_DataActivityType> activityTypes, Zeitraum period)
    {
      // The period is widened the same way, so rehearsals before it are included too.
      var filter = new ActivityFilter(ProductionDates.ExpandPreRehearsalsSeason(DatePeriod.GetDatePeriodFromDateTimePeriod(period), production))
      {
        Production = production,
        Categories = activityTypes,
        Sort = new[] { ActivitySorting.NormalSorting, ActivitySorting.Time },
        Preload = ActivityFilter.PreLoading.eventsCategory
      };

      return new ts_DataActivity_C(ts_evt.aktConnection, filter);
    }
    #endregion

    #region FilterActivities
    /// <summary>
    /// Filters activities for the settings, which has FilterActivitiesByBasicCastChange set to true.
    /// Method filters production activities where the production main part has the specified basiccast.
    /// Example: If <code>filterValue = "ofFirstBasicCast"</code>, this method filters all activites of production, where first
    /// basic cast gets changed.
    /// </summary>
    /// <param name="activities">Activities, customary from a production.</param>
    /// <param name="filterValue">If equals "ofFirstBasicCast", only first basiccast is checked.</param>
    protected override IEnumerable<ts_DataActivity> FilterActivities(IEnumerable<ts_DataActivity> activities, string filterValue, ts_DataProduction production)
    {
      BasicCastSelection position = BasicCastSelection.None;
      // Case-insensitive match; any other value, null included, leaves the activities as they are.
      if ("ofFirstBasicCast".EqualsIC(filterValue))
        position = BasicCastSelection.First;
      else if ("ofSecondBasicCast".EqualsIC(filterValue))
        position = BasicCastSelection.Second;
      else if ("ofThirdBasicCast".EqualsIC(filterValue))
        position = BasicCastSelection.Third;
      else if ("ofFourthBasicCast".EqualsIC(filterValue))
        position = BasicCastSelection.Fourth;

      if (position != BasicCastSelection.None)
        activities = GetActivitiesCastedBySpecificBasicCast(activities, production, position);

      return activities;
    }

    /// <summary>
    /// Returns all activities where the production main parts have the specified basiccast.
    /// </summary>
    /// <param name="activities">Represents the activities to filter by basiccast.</param>
    /// <param name="production">Can be null. Its the main part of the activity where this method is relevant.</param>
    /// <param name="position">Represents the number of the basiccast, to search for.</param>
    [NotNull]
    static IEnumerable<ts_DataActivity> GetActivitiesCastedBySpecificBasicCast([NotNull] IEnumerable<ts_DataActivity> activities, [CanBeNull] ts_DataProduction production, BasicCastSelection position)
    {
      // A scene counts when its scheduled basic cast flag has the position and it has no parts or
      // a part of this production.
      return activities.Where(a => a.CastedScenes.Any(d => d.ScheduledBasicCastFlag.IsFlaggedWith(position) && (d.Content.Parts.Count == 0 || d.Content.Parts.Any(n => n.EffectiveProduction == production))));
    }
    #endregion
  }
}
