using System;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    /// <summary>A row of a production's project plan (Gantt chart): a project task, a production's summary or a milestone activity.</summary>
    public interface IProductionTask
    {
        DateTime StartDateTime { get; }
        DateTime EndDateTime { get; }
        /// <summary>The day the row starts on.</summary>
        DateTime StartDate { get; }
        /// <summary>The day the row ends on.</summary>
        DateTime EndDate { get; }
        /// <summary>The type of a project task; null for other rows.</summary>
        ts_DataProjectTaskType ProjectTaskType { get; }
    }
}
