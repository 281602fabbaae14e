/*
 * Maps a row of ProductionTaskTemplates: one task of a production template, tied to its template
 * by ProductionTemplateId and to a parent task by the nullable ParentProductionTemplateTaskId,
 * with a task type and length in days to start a production's task from.
 */
namespace Jalbeno.DataClasses.ProjectPlaning
{
    /// <summary>A task of a production template, possibly under a parent task (table ProductionTaskTemplates).</summary>
    [ts_Table("ProductionTaskTemplateId", "ProductionTaskTemplates", "ProductionTaskTemplate")]
    public class ts_DataProductionTaskTemplate : ts_DataBase
    {
        public int ProductionTaskTemplateId => Get<int>("ProductionTaskTemplateId");
        public int ProductionTemplateId { get => Get<int>("ProductionTemplateId"); set => Set("ProductionTemplateId", value); }
        public int? ParentProductionTemplateTaskId { get => Get<int?>("ParentProductionTemplateTaskId"); set => Set("ParentProductionTemplateTaskId", value); }
        /// <summary>
        /// ts_DataProductionTemplate.AllTasks sorts by this value alone across all levels, so equal
        /// values under different parents are not told apart there.
        /// </summary>
        public int SortInParent { get => Get<int>("SortInParent"); set => Set("SortInParent", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int ProjectTaskTypeId { get => Get<int>("ProjectTaskTypeId"); set => Set("ProjectTaskTypeId", value); }
        public int? LocationId { get => Get<int?>("LocationId"); set => Set("LocationId", value); }
        /// <summary>The task's length in days.</summary>
        public short Days { get => Get<short>("Days"); set => Set("Days", value); }

        public override string ToString() => Name;
    }
}
