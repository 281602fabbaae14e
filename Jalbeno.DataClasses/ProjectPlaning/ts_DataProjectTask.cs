/*
 * Maps a row of ProjectTasks to a row of a production's project plan, which the Gantt chart can
 * mix with summary and activity rows through IProductionTask. Related data comes three ways: type,
 * production and work area from the global data cache by key; assigned persons loaded once and
 * kept; sub-tasks queried anew on each AllChilds call, level by level. New, unsaved tasks return
 * empty lists instead of querying, since no rows can refer to them yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    /// <summary>A task of a production's project plan, possibly under a parent task (table ProjectTasks).</summary>
    [ts_Table("ProjectTaskId", "ProjectTasks", "ProjectTask")]
    public class ts_DataProjectTask : ts_DataBase, IProductionTask
    {
        /// <summary>
        /// Cache for ProjectTaskPersons; filled on first read and kept, so persons assigned in the
        /// database later are not seen through this object.
        /// </summary>
        private IList<ts_DataProjectTaskMember> m_members;

        public int ProjectTaskId => Get<int>("ProjectTaskId");
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int ProjectTaskTypeId { get => Get<int>("ProjectTaskTypeId"); set => Set("ProjectTaskTypeId", value); }
        public int? ParentProjectTaskId { get => Get<int?>("ParentProjectTaskId"); set => Set("ParentProjectTaskId", value); }
        public int? LocationId { get => Get<int?>("LocationId"); set => Set("LocationId", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public double? RequiredWorkingHours { get => Get<double?>("RequiredWorkingHours"); set => Set("RequiredWorkingHours", value); }
        /// <summary>The progress in percent.</summary>
        public double? Progress { get => Get<double?>("Progress"); set => Set("Progress", value); }
        public bool IsCanceled { get => Get<bool>("IsCanceled"); set => Set("IsCanceled", value); }
        /// <summary>
        /// StartDateTime and EndDateTime keep their times; StartDate and EndDate drop them, and
        /// Period turns them into whole days with both ends included.
        /// </summary>
        public DateTime StartDateTime { get => Get<DateTime>("StartDateTime"); set => Set("StartDateTime", value); }
        public DateTime EndDateTime { get => Get<DateTime>("EndDateTime"); set => Set("EndDateTime", value); }

        /// <summary>The days the task covers, its start and end day included.</summary>
        public DatePeriod Period => new DatePeriod(Date.FromDateTime(StartDateTime), Date.FromDateTime(EndDateTime), true);

        /// <summary>The persons assigned to the task.</summary>
        public IList<ts_DataProjectTaskMember> ProjectTaskPersons
            => m_members ??= IsNew ? new List<ts_DataProjectTaskMember>() : new ts_DataProjectTaskMember_C(Connection ?? ts_evt.aktConnection, this).ToList();

        public int? WorkAreaId { get => Get<int?>("WorkAreaId"); set => Set("WorkAreaId", value); }
        /// <summary>
        /// Null when no work area is set, without asking the cache.
        /// </summary>
        public Perso.ts_DataWorkArea WorkArea => WorkAreaId is int id ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Perso.ts_DataWorkArea_C, Perso.ts_DataWorkArea>(id) : null;
        public Dispo.ts_DataProduction Production => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Dispo.ts_DataProduction_C, Dispo.ts_DataProduction>(ProductionId);
        public ts_DataProjectTaskType ProjectTaskTyp => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProjectTaskType_C, ts_DataProjectTaskType>(ProjectTaskTypeId);
        /// <summary>
        /// Second name for ProjectTaskTyp, under which IProductionTask asks for the type.
        /// </summary>
        public ts_DataProjectTaskType ProjectTaskType => ProjectTaskTyp;
        public DateTime StartDate => StartDateTime.Date;
        public DateTime EndDate => EndDateTime.Date;
        /// <summary>The task's key among the rows of the project plan.</summary>
        public string TaskIdentifier => "ProjectTask" + ProjectTaskId;
        /// <summary>The links that end at the task.</summary>
        public IList<ts_DataProjectTaskDependency> ProductionTaskConnection { get; set; }
        /// <summary>The links that start at the task.</summary>
        public IList<ts_DataProjectTaskDependency> Successor { get; set; }

        /// <summary>The tasks under the task, and theirs, down the tree.</summary>
        public IEnumerable<ts_DataProjectTask> AllChilds()
        {
            if (IsNew) return new List<ts_DataProjectTask>();
            // One query per task at each level: a task with children A and B queries its own
            // children, then A's and B's, and so on; the result lists the direct children first,
            // then A's subtree, then B's.
            var childs = new ts_DataProjectTask_C(Connection ?? ts_evt.aktConnection, new ByColumn("ParentProjectTaskId", ProjectTaskId)).ToList();
            // ToList runs the whole recursion at once, so enumerating the result twice does not
            // query again.
            return childs.Concat(childs.SelectMany(n => n.AllChilds())).ToList();
        }

        public override string ToString() => Name;
    }
}
