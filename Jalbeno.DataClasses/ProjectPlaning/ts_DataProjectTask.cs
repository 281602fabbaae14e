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
    public class ts_DataProjectTask : ts_DataBase
    {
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
        public DateTime StartDateTime { get => Get<DateTime>("StartDateTime"); set => Set("StartDateTime", value); }
        public DateTime EndDateTime { get => Get<DateTime>("EndDateTime"); set => Set("EndDateTime", value); }

        /// <summary>The days the task covers, its start and end day included.</summary>
        public DatePeriod Period => new DatePeriod(Date.FromDateTime(StartDateTime), Date.FromDateTime(EndDateTime), true);

        /// <summary>The persons assigned to the task.</summary>
        public IList<ts_DataProjectTaskMember> ProjectTaskPersons
            => m_members ??= IsNew ? new List<ts_DataProjectTaskMember>() : new ts_DataProjectTaskMember_C(Connection ?? ts_evt.aktConnection, this).ToList();

        public override string ToString() => Name;
    }
}
