/*
 * A typed list of Scenes rows. The time-flow constructor loads one section's scenes and puts them
 * in order.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataScene_C : ts_DataBase_C<ts_DataScene>
    {
        public ts_DataScene_C(TsDBA connection) : base(connection) { }
        public ts_DataScene_C(TsDBA connection, int sceneId) : base(connection, sceneId) { }
        /// <summary>The scenes of the time flow section, by position.</summary>
        public ts_DataScene_C(TsDBA connection, ts_DataProductionTimeFlow timeFlow) : base(connection, false)
        {
            // With a null connection the list stays empty and no query runs.
            if (connection == null) return;
            Load(new ByColumn("ProductionTimeFlowId", timeFlow.ProductionTimeFlowId));
            // Sorts by Position and breaks ties by SceneId: two scenes at position 3 with ids 12
            // and 9 come out as 9, then 12.
            Sort((a, b) => a.Position != b.Position ? a.Position.CompareTo(b.Position) : a.SceneId.CompareTo(b.SceneId));
        }
    }
}
