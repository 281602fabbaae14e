using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    /// <summary>A template of a production's project plan: the tasks a new production starts with (table ProductionTemplates).</summary>
    [ts_Table("ProductionTemplateId", "ProductionTemplates", "ProductionTemplate")]
    public class ts_DataProductionTemplate : ts_DataBase
    {
        public int ProductionTemplateId => Get<int>("ProductionTemplateId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }

        /// <summary>All task templates of the template, sub-tasks included, by their sort within the parent.</summary>
        public IList<ts_DataProductionTaskTemplate> AllTasks => IsNew ? new List<ts_DataProductionTaskTemplate>()
            : new ts_DataProductionTaskTemplate_C(Connection ?? ts_evt.aktConnection, this).OrderBy(n => n.SortInParent).ToList();

        public override string ToString() => Name;
    }
}
