/*
 * Holds the data behind a Gantt view of season productions: project tasks, milestone activities,
 * dependencies, contracts, task members and holiday days over a date period. Setting Season
 * computes Period, which can reach back over several seasons; once Initializing is false, a new
 * period clears all caches, reloads task data and raises DateChanged. Most collections load lazily
 * on first read through ts_evt.aktConnection, and ClearData resets them to null so the next read
 * loads them again. LoadTaskData chooses productions, loads their tasks and activities, wraps them
 * in ProductionSeasonTask rows and attaches dependency lists to tasks and activities.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.ProjectPlaning;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.Core.Gantt
{
    public class GanttDataStorage
    {
        /// <summary>
        /// Cache of holiday dates with their tooltip text; null until ExceptionDays is first read,
        /// and null again after ClearData.
        /// </summary>
        private IList<Tuple<DateTime, string>> m_exceptionDays;
        /// <summary>
        /// The deleted lists are exposed to callers and replaced with empty lists whenever data is
        /// cleared or loaded through Tasks.
        /// </summary>
        private IList<ts_DataProjectTask> m_deleted = new List<ts_DataProjectTask>();
        private IList<ts_DataActivity> m_deletedActivities = new List<ts_DataActivity>();
        private IList<ts_DataProjectTaskDependency> m_deletedDependencies = new List<ts_DataProjectTaskDependency>();
        /// <summary>
        /// Resolved once here; LoadTaskData uses it to mark milestone activities the user may not
        /// write as read-only.
        /// </summary>
        private readonly IUserService m_userService;

        /// <summary>
        /// Raised after a period change has reloaded the data, and by RefreshTasks, so handlers
        /// should re-read Tasks when it fires.
        /// </summary>
        public event EventHandler<EventArgs> DateChanged;

        /// <summary>
        /// Gets the active filter of the data storage.
        /// </summary>
        public ProjectFilter Filter { get; } = new ProjectFilter();

        /// <summary>
        /// Gets or sets whether the data storage is initializing.
        /// </summary>
        public bool Initializing { get; set; } = true;

        public GanttDataStorage()
        {
            // The null name is cast to string to pick the named overload of Resolve.
            m_userService = Dependency.Resolve<IUserService>((string)null);
        }

        /// <summary>
        /// Filled by LoadTaskData; AllProductionTaskOfSeason treats null as the signal to load.
        /// </summary>
        public IList<ts_DataProduction> Productions { get; private set; }

        private DatePeriod m_period;
        public DatePeriod Period
        {
            get
            {
                return m_period;

            }
            // Only the Season setter assigns this; while Initializing is true the value is stored
            // without loading anything.
            private set
            {
                m_period = value;
                if (Initializing)
                    return;
                ClearData();
                m_deleted = new List<ts_DataProjectTask>();
                m_deletedActivities = new List<ts_DataActivity>();
                m_deletedDependencies = new List<ts_DataProjectTaskDependency>();
                LoadTaskData();
                // Raised after the reload, so handlers already see the new Tasks.
                OnDateChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// True until Tasks is first read or LoadTaskData runs, and again after ClearData.
        /// </summary>
        public bool IsEmpty => m_tasks == null;
        public IList<ts_DataProjectTask> DeletedTasks => m_deleted;
        public IList<ts_DataActivity> DeletedActivities => m_deletedActivities;
        public IList<ts_DataProjectTaskDependency> DeletedTaskDependencies => m_deletedDependencies;

        private IList<ts_DataContractDepartment> m_contracts;
        public IList<ts_DataContractDepartment> Contracts
        {
            get
            {
                if (m_contracts == null)
                {
                    m_contracts = GetContracts();
                }

                return m_contracts;
            }
        }
        /// <summary>
        /// Collects contracts for the work areas of non-cancelled project tasks in the period; if
        /// any task's type has an activity of category DeploymentOfServices, the Dispo work areas
        /// of the current user's departments are added. Reading Tasks here can trigger a full load.
        /// </summary>
        private IList<ts_DataContractDepartment> GetContracts()
        {
            var period = Period.ToDate_DateTimePeriod();
            IEnumerable<ts_DataWorkArea> workareas;
            if (Tasks.Any(n => n?.ProjectTaskType?.ActivityType != null && n.ProjectTaskType.ActivityType.ActivityTypeCategory == Jalbeno.DataTypes.Enums.ActivityTypeCategory.DeploymentOfServices))
            {
                workareas = ts_evt.BasicCache.DepartmentOfCurrentUser.Where(n => n.OwnerGroup.Modul == ts_Module.Dispo).SelectMany(n => n.Arbeitsbereiche);
            }
            else
            {
                workareas = new List<ts_DataWorkArea>(0);
            }

            ts_DataContract_C personContracts = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter()
            {
                Period = period,
                Workareas = Tasks.OfType<ts_DataProjectTask>().Where(n => n.WorkArea != null && !n.IsCanceled).Select(n => n.WorkArea).Union(workareas).Distinct(),
                PreLoadingData = ContractFilter.PreLoading.Department
            });
            // Flattens each contract into its department entries and keeps those whose work-area
            // period overlaps the storage period.
            return personContracts.SelectMany(n => n.ContracralviVia).Where(n => n.WorkAreaPeriod.OverlapsWith(period)).ToList();
        }

        private ts_DataSeason m_season;
        public ts_DataSeason Season
        {
            get
            {
                return m_season;
            }
            set
            {
                m_season = value;
                // Because Period reloads once Initializing is false, set SeasonsCount and Filter
                // before assigning Season.
                Period = GetPeriod(m_season);
            }
        }
        /// <summary>
        /// Keeps the end of the season's own period and moves the start back one season per step,
        /// at most SeasonsCount - 1 steps, stopping when no previous season exists. Example:
        /// SeasonsCount 3 with previous seasons P1 and P2 gives P2.StartDate up to the current
        /// season's end; SeasonsCount 0 or 1 gives the season's own period. From the setter, Season
        /// and currentSeason are the same season.
        /// </summary>
        private DatePeriod GetPeriod(ts_DataSeason currentSeason)
        {
            var period = Season.DatePeriod;
            var season = currentSeason;
            for (int i = 1; i < SeasonsCount; i++)
            {
                if (season.PreviousSeason == null)
                    break;
                season = season.PreviousSeason;
                period = new DatePeriod(season.StartDate, period.End);
            }

            return period;
        }

        /// <summary>
        /// Only clears the caches and raises DateChanged; the reload happens on the next read of
        /// Tasks or another lazy property, for the same Season and Period.
        /// </summary>
        public void RefreshTasks()
        {
            ClearData();
            OnDateChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Filter, Season and Period stay as they are.
        /// </summary>
        private void ClearData()
        {
            m_tasks = null;
            Productions = null;
            m_dependencies = null;
            m_taskMembers = null;
            m_contracts = null;
            m_exceptionDays = null;
            m_deleted = new List<ts_DataProjectTask>();
            m_deletedActivities = new List<ts_DataActivity>();
            m_deletedDependencies = new List<ts_DataProjectTaskDependency>();
        }
        private IList<ts_DataProjectTaskDependency> m_dependencies;
        public IList<ts_DataProjectTaskDependency> Dependencies
        {
            get
            {
                if (m_dependencies == null)
                {
                    // Reading Tasks may itself run LoadTaskData first, which also fills the
                    // dependencies.
                    m_dependencies = new ts_DataProjectTaskDependency_C(ts_evt.aktConnection, Tasks, false).ToList();
                }
                return m_dependencies;
            }
            set
            {
                m_dependencies = value;
            }
        }

        private BindingList<IProductionTask> m_tasks;
        public BindingList<IProductionTask> Tasks
        {
            get
            {
                // A first read, or a read after ClearData, starts fresh deleted lists and runs the
                // full load.
                if (m_tasks == null)
                {
                    m_deleted = new List<ts_DataProjectTask>();
                    m_deletedActivities = new List<ts_DataActivity>();
                    m_deletedDependencies = new List<ts_DataProjectTaskDependency>();
                    LoadTaskData();
                }
                return m_tasks;
            }
            set
            {
                // Replacing the list does not reload dependencies or the other caches.
                m_tasks = value;
            }
        }

        public IList<Tuple<DateTime, string>> ExceptionDays
        {
            get
            {
                if (m_exceptionDays == null)
                {
                    // ToList runs the iterator once, so the calendar lookups happen once per
                    // cache.
                    m_exceptionDays = GetExceptionRule().ToList();
                }

                return m_exceptionDays;
            }
            set { m_exceptionDays = value; }
        }

        public void LoadTaskData()
        {
            // A single production chosen in the filter is used as is, skipping the season query
            // and FilterProductions.
            if (Filter.Productions != null && Filter.Productions.Count == 1)
            {
                Productions = Filter.Productions;
            }
            else
            {
                // Loads the season's productions at the filtered stages, then their time flows,
                // roles for Dispo owner groups and casting within the season's own period.
                var productions = new ts_DataProduction_C(ts_evt.aktConnection, new ProductionFilter
                {
                    Season = Season,
                    NoRehearsalSeason = true, //keine Proben
                    PerformanceStages = Filter.Locations,
                });
                productions.LoadTimeFlows();
                productions.LoadRoles(
                    Jalbeno.DataClasses.Global.ts_evt.DataCache
                        .GetMasterDataList<ts_DataOwnerGroup_C, ts_DataOwnerGroup>().Where(n => n.Modul == ts_Module.Dispo),
                        null, false).LoadBesetzungSoli(Season.DatePeriod);


                if (Filter.OnlyPremiers)
                {
                    // Premieres are needed by the OnlyPremiers check in FilterProductions.
                    productions.LoadPremieres();
                }
                Productions = productions.Where(FilterProductions).ToList();
            }
            var projectTasks = new ts_DataProjectTask_C(ts_evt.aktConnection,
                new ProjectTaskFilter
                {
                    Period = Period,
                    Productions = Productions,
                    Variant = Filter.Variant
                });
            projectTasks.LoadMembers();

            var actFilter = new ActivityFilter(Period);
            if (Filter.ActivityTypes != null)
            {
                actFilter.Categories = Filter.ActivityTypes;
            }
            actFilter.Preload = ActivityFilter.PreLoading.IncludeActivityTypeRoles;
            // Activities come from the chosen productions within Period, limited to the filter's
            // categories when it sets any.
            var activities = ts_DataProduction_C.LoadActivities(Productions, actFilter);
            IList<ts_DataProjectTask> tasks;
            // A task stays when its own type or the type of any descendant is in the filter, so
            // parents of matching subtasks remain visible.
            if (Filter.ProjectTaskTypes != null)
            {
                tasks = projectTasks.Where(n => Filter.ProjectTaskTypes.Contains(n.ProjectTaskTyp) || n.AllChilds().Any(nn => Filter.ProjectTaskTypes.Contains(nn.ProjectTaskTyp))).ToList();
            }
            else
            {
                tasks = projectTasks;
            }

            // A lookup returns an empty sequence for productions without tasks, so the loop below
            // needs no missing-key check.
            var prods = tasks.ToLookup(n => n.Production);
            var ptList = new List<ProductionSeasonTask>();
            var actList = new List<ActivityTask>();
            foreach (ts_DataProduction n in Productions)
            {
                var productionTasks = prods[n].ToList();
                var prodActivities = new List<ActivityTask>();
                foreach (var activitiy in n.GetActivitiesByPeriod(Period).Activities.Where(nn => nn.ActivityType.IsMileStone))
                {
                    // A milestone activity is shown as its own task only when the production has
                    // no milestone project task of the same activity type.
                    if (!productionTasks.Any(nn =>
                            nn.ProjectTaskTyp.IsMileStone &&
                            nn.ProjectTaskTyp.ActivityType == activitiy.ActivityType))
                    {
                        var activitTask = new ActivityTask(activitiy, !m_userService.IsActivityWritable(activitiy));
                        // The activity is placed under the first project task whose type lists the
                        // activity's type among the activities it contains.
                        var ptask = productionTasks.FirstOrDefault(nn =>
                            nn.ProjectTaskTyp.ContainsActivities.ActivityTypes != null && nn.ProjectTaskTyp.ContainsActivities.ActivityTypes.Contains(activitiy.ActivityType));
                        if (ptask != null)
                        {
                            activitTask.ParentTaskIdentifier = ptask.TaskIdentifier;
                        }
                        prodActivities.Add(activitTask);
                    }
                }
                // Productions with neither tasks nor milestone activities get no row.
                if (prodActivities.Count > 0 || productionTasks.Count > 0)
                {
                    // Children sort by start, and on equal starts the later end comes first; two
                    // children starting on the 1st and ending on the 10th and the 5th are ordered
                    // 10th, then 5th.
                    var pt = new ProductionSeasonTask(n, productionTasks
                        .Cast<IProductionTask>().Union(prodActivities).OrderBy(nd => nd.StartDate).ThenByDescending(nd => nd.EndDate).ToList(), Period);
                    ptList.Add(pt);
                    actList.AddRange(prodActivities);
                }
            }
            // The flat list holds production rows, project tasks and activity tasks, sorted by
            // StartDateTime; Union drops items that compare equal.
            m_tasks = new BindingList<IProductionTask>(ptList.Union(tasks.Cast<IProductionTask>()).Union(actList).OrderBy(n2 => n2.StartDateTime).ToList());
            // m_tasks is already set, so reading Tasks here does not start another load.
            m_dependencies = new ts_DataProjectTaskDependency_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, Tasks, false).ToList();

            // Incoming links grouped by successor activity are attached to the matching loaded
            // activity; groups with no match are skipped.
            foreach (var dep in m_dependencies.Where(n => n.SuccessorActivityId.HasValue).GroupBy(n => n.SuccessorActivityId.Value))
            {
                var fAct = activities.FirstOrDefault(n => n.ActivityId == dep.Key);
                if (fAct != null)
                {
                    fAct.ProductionTaskConnection = dep.ToList();
                }
            }
            // Incoming links go on the successor task, outgoing links below on the predecessor;
            // only tasks that passed the type filter receive them.
            foreach (var dep in m_dependencies.Where(n => n.SuccessorProjectTaskId.HasValue).GroupBy(n => n.SuccessorProjectTaskId.Value))
            {
                var fTask = tasks.FirstOrDefault(n => n.ProjectTaskId == dep.Key);
                if (fTask != null)
                {
                    fTask.ProductionTaskConnection = dep.ToList();
                }
            }

            foreach (var dep in m_dependencies.Where(n => n.PredecessorProjectTaskId.HasValue).GroupBy(n => n.PredecessorProjectTaskId.Value))
            {
                var fTask = tasks.FirstOrDefault(n => n.ProjectTaskId == dep.Key);
                if (fTask != null)
                {
                    fTask.Successor = dep.ToList();
                }
            }
        }
        /// <summary>
        /// A production passes only if it is a season production and meets every filter that is
        /// set: chosen productions, stages, and premiere.
        /// </summary>
        private bool FilterProductions(ts_DataProduction production)
        {
            //Nur Saison-Produktionen berücksichtigen
            if (production.ProductionType != ProductionType.SeasonProduction)
            {
                return false;
            }

            //Filter angewendet
            if (Filter.Productions != null && !Filter.Productions.Contains(production))
            {
                return false;
            }

            if (Filter.Locations != null)
            {
                if(production.PerformanceStage == null || !Filter.Locations.Contains(production.PerformanceStage))
                    return false;
            }
            if (Filter.OnlyPremiers)
            {
                // The premiere must fall in the selected season's own period, not the wider
                // multi-season Period.
                if (production.Premiere == null || !Season.DatePeriod.ContainsDate(production.Premiere.Date2))
                    return false;
            }
            return true;
        }

        private IList<ts_DataProjectTaskMember> m_taskMembers;
        public IList<ts_DataProjectTaskMember> TaskMembers
        {
            get
            {
                if (m_taskMembers == null)
                {
                    // Members are loaded for the project tasks and the contracts, so this read can
                    // load both Tasks and Contracts.
                    m_taskMembers = new ts_DataProjectTaskMember_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, Tasks.OfType<ts_DataProjectTask>(), Contracts.Select(n => n.Contract));
                }
                return m_taskMembers;
            }
        }
        
        public IList<ProductionSeasonTask> AllProductionTaskOfSeason
        {
            get
            {
                if (Productions == null)
                    LoadTaskData();
                // Each read builds new rows, one per production, with an empty child list.
                return Productions.Select(n => new ProductionSeasonTask(n, new List<ts_DataProjectTask>(0)
                    .Cast<IProductionTask>().ToList(), Period)).ToList();
            }
        }

        /// <summary>
        /// Number of seasons Period covers; read only when Season is assigned.
        /// </summary>
        public int SeasonsCount { get; set; }


        private IEnumerable<Tuple<DateTime, string>> GetExceptionRule()
        {
            // This uses the period as it stands on first access. A later change of period after
            // initialization clears this cache.
            foreach (Date current in m_period.Days)
            {
                // Each day of the period is looked up in the calendar; public holidays and
                // school-holiday days with the theatre closed yield their date and names.
                var day = ts_evt.BasicCache.GetCalenderDay(current);
                if (day.IsHoliday || day.IsSchoolHolidayWithClosedTheater)
                {
                    string tip = day.Holiday?.Name;
                    if (day.IsSchoolHolidayWithClosedTheater)
                    {
                        // The school holiday name is combined with the holiday name through the
                        // string Add extension, using "/" as the separator.
                        tip = tip.Add(day.SchoolHolidays.Name, "/");
                    }

                    yield return Tuple.Create(day.Date, tip);
                }
            }
        }

        #region EventHandling

        public event EventHandler<TaskChangedEventArgs> TaskChanged;

        protected virtual void OnDateChanged(EventArgs e)
        {
            // Handlers run synchronously on the calling thread.
            if (DateChanged != null)
            {
                DateChanged(this, e);
            }
        }

        /// <summary>
        /// Public so that code editing a task can raise the event; copying the handler to a local
        /// keeps an unsubscribe between the check and the call from hitting null.
        /// </summary>
        public void OnTaskChanged(ts_DataProjectTask task)
        {
            EventHandler<TaskChangedEventArgs> handler = TaskChanged;
            if (handler != null)
                handler(this, new TaskChangedEventArgs { Task = task });
        }

        #endregion
    }
}
