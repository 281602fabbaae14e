/*
 * Loads a department's activities for a filtered period, groups them by stage into a Spielplan,
 * and answers per-day questions about activities, jobs and qualifications. LoadSpielplan must run
 * first. It stores the filter, fills Activities and Stuecke, and builds m_spielplan. It also
 * clears the cached job dictionary, stage groups and requirements manager, so each is rebuilt
 * lazily from the new data. ActivitiesWithJobs turns Activities into ActivityWithJobs entries
 * keyed by date and attaches the cast records that GetSolvedJobs returns for each date.
 * Qualification queries pass activities through ShowQualificationForActivity, whose type, stage
 * and overlap rules are set by ConfigureQualificationsFilter.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Localization;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Perso.EinsatzPlan
{
  public partial class SpielplanManager
  {
        /// <summary>
        /// Null until LoadSpielplan runs; both qualification queries throw while it is still null.
        /// </summary>
        private Spielplan m_spielplan;
        private readonly SpielplanLayout m_layout;
        private AuffuehrungsanforderungenManager m_activityRequirementsManager;
        private readonly bool m_groupGuestPerformingStages;
        private BuehnenGruppe[] m_stageGroups;

        /// <summary>
        /// Kept together with the criteria and the user context so that ReLoad can repeat the last
        /// load with the same arguments.
        /// </summary>
        private ActivityFilter m_filter;
        private CriteriaOperator m_filterCriteria;
      
        #region configuration of qualifications
        /// <summary>
        /// Null means activity types are not restricted, and ShowQualificationForActivity skips
        /// this check.
        /// </summary>
        [CanBeNull]
        private HashSet<ts_DataActivityType> m_qualificationActivityTypesSet;
      

        /// <summary>
        /// Null means stages are not restricted, as with the activity type set.
        /// </summary>
        [CanBeNull]
        private HashSet<ts_DataLocation> m_qualificationStagesSet;

        /// <summary>
        /// When true, a qualification is shown only if its activity overlaps a work shift of the
        /// given day entry.
        /// </summary>
        private bool m_checkActivityOverlapsWithDuties;
     
        #endregion
    
   

    private readonly DutyRosterHeaderSettings m_dutyRosterHeaderSettings;

    private ts_DataUser m_userContext;
    private Dictionary<Date, List<ActivityWithJobs>> m_activitiesWithJobs;
    public Dictionary<Date, List<ActivityWithJobs>> ActivitiesWithJobs
    {
      get
      {
        // Built on first access and kept until LoadSpielplan sets the field back to null;
        // assigning Activities directly does not clear it.
        if (m_activitiesWithJobs == null)
        {
          m_activitiesWithJobs = GetActivityWithJobsFromActivities(Activities,Abteilung, GetSolvedJobs).GroupBy(n=>n.Activity.Date2).ToDictionary(n=>n.Key,n=>n.ToList());
        }
        return m_activitiesWithJobs;
      }
    }
    /// <summary>
    /// Passes the department's own header settings on to the two-argument constructor.
    /// </summary>
    public SpielplanManager([NotNull] ts_DataDepartment department) : this(department, department?.DutyRosterHeaderSettings)
    {
      
    }

    /// <summary>
    /// Flattens the per-stage lists for the day and skips stages whose entry is null.
    /// </summary>
    public IEnumerable<ts_DataActivity> GetActivitiesOfDay(DateTime day)
    {
      return m_spielplan.GetAuffuehrungen(day)
              .Where(n => n != null)
              .SelectMany(n => n.ToList());
    }
    public bool ShowNotVisibleActivities { get; set; }
        #region Properties
        public ts_DataDepartment Abteilung { get; }

    public Zeitraum Period => m_filter.Period;
    public IList<ts_DataActivity> Activities { get; set; }
        /// <summary>
        /// Computed once and cached until LoadSpielplan resets the field.
        /// </summary>
        public BuehnenGruppe[] StageGroups => m_stageGroups ?? (m_stageGroups = GetStageGroups());

    public IndexedDataClassList<ts_DataProduction> Stuecke { get; private set; }
    #endregion

    public void Remove(ts_DataActivity auff)
        {
            m_spielplan.DeleteAuffuehrung(auff);
        }

        /// <summary>
        /// Repeats LoadSpielplan with the filter, criteria and user stored by the previous call.
        /// </summary>
        public void ReLoad()
        {
            LoadSpielplan(m_filter, m_filterCriteria, m_userContext);
        }

        /// <summary>
        /// Yields one entry for each non-canceled activity that has at least one job. Solved casts
        /// are fetched again only when Date2 changes from the previous activity, so date-sorted
        /// input costs one call per day.
        /// </summary>
        public static IEnumerable<ActivityWithJobs> GetActivityWithJobsFromActivities([NotNull] IList<ts_DataActivity> activities, ts_DataDepartment department, [CanBeNull] Func<Date,IList<ts_DataCast>> getSolvedJobs)
        {
          
          // An initial value that differs from real activity dates, so the first activity triggers
          // a fetch.
          Date lastDate = new Date(1,1,1);
          IList<ts_DataCast> solvedJobs = null;
          foreach (var activity in activities.Where(n => n.IsCanceled == false))
          {
            if (getSolvedJobs != null)
            {
              if (lastDate != activity.Date2)
              {
                lastDate = activity.Date2;
                solvedJobs = getSolvedJobs(activity.Date2);
              }
            }

            // Jobs are derived from the department's ABGroups, so department must not be null
            // here.
            var activityWithJobs = new ActivityWithJobs(activity, department.ABGroups);
            if (activityWithJobs.Jobs.Count > 0)
            {
              if (solvedJobs != null)
              {
                foreach (var solvedJob in solvedJobs)
                {
                ActivityJob solvedByJob;
                  // A cast record with a technical job id is matched by that id; otherwise it goes
                  // to the first job with the same role. Several casts can attach to the same job.
                  if (solvedJob.ActivityJobId.HasValue)
                  {
                    solvedByJob = activityWithJobs.Jobs.FirstOrDefault(n => n.ExistingJob != null && n.ExistingJob.TechnicalJobId == solvedJob.ActivityJobId);
                  }
                  else
                  {
                    solvedByJob = activityWithJobs.Jobs.FirstOrDefault(n => n.JobRole == solvedJob.Role);
                  }
                  if (solvedByJob != null)
                  {
                    // The TechnicalCast list is created on the first match only.
                    if (solvedByJob.TechnicalCast == null)
                    {
                      solvedByJob.TechnicalCast = new List<ts_DataCast>() { solvedJob };
                    }
                    else
                    {
                      solvedByJob.TechnicalCast.Add(solvedJob);
                    }
                  }
                }
              }
              // Activities without jobs are never yielded, so they are absent from
              // ActivitiesWithJobs.
              yield return activityWithJobs;
            }
          }
        }

        #region load spielplan
        /// <summary>
        /// Called once per distinct date; when it is null, no cast records are attached.
        /// </summary>
        public Func<Date, IList<ts_DataCast>> GetSolvedJobs { get; set; }
        /// <summary>
        /// Stores the arguments for ReLoad and then changes af itself: it adds the Rolle preload,
        /// enables daily task productions and clears Departments, so the caller's filter object is
        /// modified.
        /// </summary>
        public void LoadSpielplan(ActivityFilter af, CriteriaOperator filterCriteria, [CanBeNull] ts_DataUser userContext = null)
        {
          m_userContext = userContext;
            m_filter = af;
            m_filterCriteria = filterCriteria;
          
            af.Preload |= ActivityFilter.PreLoading.Rolle;
            af.WithDailyTaskProduktion = true;
            af.Departments = null;


        var activities = new ts_DataActivity_C(ts_evt.aktConnection,af, userContext);
        Activities = activities;
        // The loaded activities are registered in the shared data cache before their productions
        // are loaded.
        ts_evt.DataCache.AddRangeDataClass(activities);
        var productions = activities.LoadStuecke(false, false, false);

        Stuecke = new IndexedDataClassList<ts_DataProduction>(productions);
        // Cleared here so that the next access rebuilds the dictionary from the new Activities.
        m_activitiesWithJobs = null;
        productions.LoadTimeFlows();

        var roles = productions.LoadRoles(null, Abteilung.ABGroups);
      // Solo casts and role position infos are loaded only when the department has AB groups.
      if (Abteilung.ABGroups.Count > 0)
      {
        roles.LoadBesetzungSoli(DatePeriod.GetDatePeriodFromDateTimePeriod(af.Period));
        roles.LoadRolePositionInfos();
      }
      // Only activities with a positive ProductionId are kept; the criteria are then applied in
      // memory.
      var filteredActivities = activities.Where(n => n.ProductionId > 0);

      filteredActivities = ActivityTsSqlWhereGenerator.FilterActivities(filteredActivities, new ActivityTsSqlWhereGenerator().Process(filterCriteria));

      if (ShowNotVisibleActivities == false)
      {
        // Unless ShowNotVisibleActivities is set, this drops activities the department marks as
        // not visible. It also drops canceled activities, except those with unconfirmed log
        // entries; a canceled activity with two such entries stays.
        filteredActivities = filteredActivities.Where(n => n.DepartmentDetails.Any(n2 => n2.DepartmentId == Abteilung.DepartmentId && n2.IsNotVisible) == false && (n.IsCanceled == false || n.AuffLogUnComfirmd.Count>0));
      }


        var data = 
            filteredActivities.GroupBy(n => n.Stage);

        // Only stages that still have at least one activity appear, ordered by Sort and then Name.
        m_spielplan = new Spielplan(af.Period,
          data.Select(n => n.Key).OrderBy(n => n.Sort).ThenBy(n=>n.Name).ToList());

        foreach (var auffGroup in data)
            {
                m_spielplan.AddAuffuehrungen(auffGroup.Key, auffGroup);
            }

        // Derived caches are reset so they are rebuilt from the new plan.
        m_activityRequirementsManager = null;
        m_stageGroups = null;
    }
        #endregion

        /// <summary>
        /// Returns a copy, so callers can change the list without touching the cache; dates without
        /// jobs give an empty list.
        /// </summary>
        public IList<ActivityWithJobs> GetJobsOfDay(Date date)
        {
          if (ActivitiesWithJobs.TryGetValue(date, out var activityWithJobs))
          {
            return activityWithJobs.ToList();
          }
          return new List<ActivityWithJobs>(0);
        }

        



        private BuehnenGruppe[] GetStageGroups()
        {
            // Always-visible stages from the header settings are combined with the stages of the
            // plan, with duplicates removed.
            var allStages = m_dutyRosterHeaderSettings.AlwaysVisibleStages.Union(m_spielplan.Stages).Distinct();

        // Haus stages are grouped by their LocationId; all other stages share the key -99 and form
        // a single group.
        if (m_groupGuestPerformingStages)
            {
              return allStages
                     .GroupBy(n => n.Locality == ts_DataLocation.ts_Locality.Haus ? n.LocationId : -99)
                     .Select(n => new BuehnenGruppe(n.ToArray()))
                     .ToArray();
            }

            // Without grouping, every stage gets its own group.
            return allStages.Select(n => new BuehnenGruppe(n)).ToArray();

    }

    /// <summary>
    /// When a name lookup returns null, the matching set stays null and that criterion is not
    /// applied.
    /// </summary>
    public void ConfigureQualificationsFilter(DutyRosterLayoutSettings layoutSettings)
    {
      var types = TreeViewHelper.GetAuffTypesByNames(layoutSettings.QualificationActivityCategories);
      m_qualificationActivityTypesSet = types?.ToHashSet();
      var stages = TreeViewHelper.GetStagesByNames(layoutSettings.QualificationActivityStages);
      m_qualificationStagesSet = stages?.ToHashSet();
      m_checkActivityOverlapsWithDuties = layoutSettings.ShowQualificationsForOverlappingDutiesOnly;
    }

    /// <summary>
    /// Collects the productions of the day's shown activities; the HashSet keeps a production that
    /// plays twice only once.
    /// </summary>
    public IList<ts_DataProduction> GetProductionsWithQualifications(DateTime day, [CanBeNull] DutyDay dayEntry)
    {
      if (m_spielplan == null)
      {
        throw new NullReferenceException("Internal Data not loaded! Use LoadSpielplan first!");
      }


        var productionsOfDay = new HashSet<ts_DataProduction>();
        //Wenn am gleichen Tag mehrere Vorstellungen existieren
    foreach (var activitiesOfStage in m_spielplan.GetAuffuehrungen(day.Date))
    {
      if (activitiesOfStage != null && activitiesOfStage.Count > 0)
      {
        var production = activitiesOfStage
          .Where(a => ShowQualificationForActivity(a, dayEntry))
              .Select(a => Stuecke.GetValueByKey(a.ProductionId));

        productionsOfDay.AddRange(production);
      }
    }
    return productionsOfDay.ToList();
    }

    public IList<QualificationCast> GetActivitiesWithQualifications(Date day, int personId, [CanBeNull] DutyDay dayEntry)
    {
      if (m_spielplan == null)
      {
        throw new NullReferenceException("Internal Data not loaded! Use LoadSpielplan first!");
      }
      var ret = new List<QualificationCast>();
      // Days without jobs give an empty list.
      if (ActivitiesWithJobs.TryGetValue(day, out var activitiesOfDayWithJobs))
      {
        ret.AddRange(GetQualificationCast(activitiesOfDayWithJobs, personId, dayEntry));
      }
      return ret;
    }

    /// <summary>
    /// Yields one entry for each basic cast of the person, per job of a shown activity, whose
    /// period contains the activity date. IsCast is true when the person is in that job's
    /// TechnicalCast.
    /// </summary>
    private IEnumerable<QualificationCast> GetQualificationCast(IList<ActivityWithJobs> activitiesOfDayWithJobs, int personId, [CanBeNull] DutyDay dayEntry)
    {
      foreach (var activityOfDay in activitiesOfDayWithJobs.Where(n => ShowQualificationForActivity(n.Activity, dayEntry)))
      {
        foreach (var job in activityOfDay.Jobs)
        {
          foreach (var basicCast in job.JobRole.BasicCast.Where(n => n.PersonId == personId && n.Period.ContainsDate(activityOfDay.Activity.Date2)))
          {
            yield return new QualificationCast(basicCast, activityOfDay.Activity)
            {
              JobIsSolved = job.IsSolved,
              IsCast = job.TechnicalCast?.Any(nn => nn.PersonId == personId) == true
            };
          }
        }
      }
    }

    /// <summary>
    /// Canceled activities are rejected first, then the type and stage sets are checked. With the
    /// overlap check off, or with no day entry or an empty one, the result is true. An entry
    /// without working time gives false.
    /// </summary>
    private bool ShowQualificationForActivity([NotNull] ts_DataActivity activity,[CanBeNull] DutyDay dayEntry)
    {
      if (activity.IsCanceled)
      {
        return false;
      }
      if (m_qualificationActivityTypesSet != null)
      {
        if (m_qualificationActivityTypesSet.Contains(activity.ActivityType) == false)
        {
          return false;
        }
      }
      if (m_qualificationStagesSet != null)
      {
        if (m_qualificationStagesSet.Contains(activity.Stage) == false)
        {
          return false;
        }
      }
      if (m_checkActivityOverlapsWithDuties == false)
      {
        return true;
      }
      if (dayEntry == null || dayEntry.IsEmpty == true)
      {
        return true;
      }
      if (dayEntry.HasArbeitszeit() == false)
      {
        return false;
      }
      // True only if some shift with a period intersects the activity period under
      // IntersectionDuringSharpTimes.
      return dayEntry.GetWorkShifts().Any(s => s.Period.HasValue && s.Period.Value.OverlapsWith(activity.Period,PeriodComparisonType.IntersectionDuringSharpTimes));
    }

    public AuffuehrungsanforderungenManager GetAuffuehrungsanforderungenManager(bool refresh)
    {
      // Rebuilt on the first call or when refresh is set, from the plan period and
      // ActivitiesWithJobs.
      if (m_activityRequirementsManager == null || refresh)
      {
        m_activityRequirementsManager = new AuffuehrungsanforderungenManager(m_spielplan.Period,ActivitiesWithJobs);
      }
      return m_activityRequirementsManager;
    }
    /// <summary>
    /// Requires a manager already created by GetAuffuehrungsanforderungenManager; it is updated in
    /// place for the given period.
    /// </summary>
    public AuffuehrungsanforderungenManager RefreshAuffuehrungsanforderungenManager(Zeitraum period)
    {
      m_activityRequirementsManager.RefreshData(period, ActivitiesWithJobs);
      return m_activityRequirementsManager;
    }
  }
}
