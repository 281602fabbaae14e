namespace Jalbeno.DataClasses.ProjectPlaning
{
    /// <summary>
    /// A link of the project plan: the successor starts after the predecessor (table ProjectTaskDependencies). The EF
    /// model maps activities on both ends; a project task on either end has its own key column.
    /// </summary>
    [ts_Table("ProjectTaskDependencyId", "ProjectTaskDependencies", "ProjectTaskDependency")]
    public class ts_DataProjectTaskDependency : ts_DataBase
    {
        public int ProjectTaskDependencyId => Get<int>("ProjectTaskDependencyId");
        public int? PredecessorActivityId { get => Get<int?>("PredecessorActivityId"); set => Set("PredecessorActivityId", value); }
        public int? SuccessorActivityId { get => Get<int?>("SuccessorActivityId"); set => Set("SuccessorActivityId", value); }
        public int? PredecessorProjectTaskId { get => Get<int?>("PredecessorProjectTaskId"); set => Set("PredecessorProjectTaskId", value); }
        public int? SuccessorProjectTaskId { get => Get<int?>("SuccessorProjectTaskId"); set => Set("SuccessorProjectTaskId", value); }
    }
}
