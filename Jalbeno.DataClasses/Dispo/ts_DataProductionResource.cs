using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A resource (a room, ...) a production needs for its activities (table ProductionResources); one unit of it.</summary>
    [ts_Table("ProductionResourceId", "ProductionResources", "ProductionResource")]
    public class ts_DataProductionResource : ts_DataBase
    {
        public int ProductionResourceId => Get<int>("ProductionResourceId");
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int ResourceId { get => Get<int>("ResourceId"); set => Set("ResourceId", value); }
        public ts_DataResource Resource => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResource_C, ts_DataResource>(ResourceId);
        /// <summary>The units needed (the table keeps no count: one).</summary>
        public int Count => 1;
    }
}
