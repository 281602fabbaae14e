/*
 * Maps one cost center row to typed properties and resolves its related records. The parent comes
 * from the shared data cache on each read, the person in charge from a query whose result is kept
 * in a field, and the owner groups from a link-table query whose ids are then looked up in the
 * data cache. Setting PersonInChargeId clears the kept person, so the next read fetches the person
 * of the new id.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>A cost center (table CostCenters), possibly below a parent one; owner groups decide who sees it.</summary>
    [ts_Table("CostCenterId", "CostCenters", "CostCenter")]
    public class ts_DataCostCenter : ts_DataBase
    {
        private ts_DataPerson m_personInCharge;
        private IList<ts_DataOwnerGroup> m_ownerGroups;

        public int CostCenterId => Get<int>("CostCenterId");
        public string Number { get => Get<string>("CostCenterNo"); set => Set("CostCenterNo", value); }
        public string Description { get => Get<string>("CostCenterDescription"); set => Set("CostCenterDescription", value); }
        public string Note { get => Get<string>("CostCenterNote"); set => Set("CostCenterNote", value); }
        public bool IsClosed { get => Get<bool>("IsClosed"); set => Set("IsClosed", value); }
        public int? ParentCostCenterId { get => Get<int?>("ParentCostCenterId"); set => Set("ParentCostCenterId", value); }
        public int? PersonInChargeId { get => Get<int?>("PersonInChargeId"); set { Set("PersonInChargeId", value); m_personInCharge = null; } }

        public ts_DataCostCenter ParentCostCenter => ParentCostCenterId is int id
            ? ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostCenter_C, ts_DataCostCenter>(id) : null;

        /// <summary>
        /// Falls back to the current application connection when the record has none; a null result
        /// is not kept, so the query runs again on the next read.
        /// </summary>
        public ts_DataPerson PersonInCharge => PersonInChargeId is int id
            ? m_personInCharge ??= new ts_DataPerson_C(Connection ?? ts_evt.aktConnection, id).FirstOrDefault() : null;

        /// <summary>The owner groups of the cost center (table CostCenterOwnerGroups), the cached instances.</summary>
        public IList<ts_DataOwnerGroup> OwnerGroups
        {
            get
            {
                if (m_ownerGroups != null) return m_ownerGroups;
                // A new record has no stored links yet, so it gets an empty list without a query;
                // that list is kept and returned on later reads.
                if (IsNew) return m_ownerGroups = new List<ts_DataOwnerGroup>();
                var con = Connection ?? ts_evt.aktConnection;
                var q = new ts_Query(con, con.FindTable("CostCenterOwnerGroups", "CostCenterOwnerGroup"));
                q.Equal("CostCenterId", CostCenterId);
                var ids = con.ExecuteReaderToList(q.ToSql(), r => System.Convert.ToInt32(r[con.FindColumn(q.Table, "OwnerGroupId")]), CommandType.Text, q.Parameters.ToArray());
                // Ids whose group the cache cannot resolve are dropped, so the list can be shorter
                // than the link rows; the list is then kept and not re-read.
                return m_ownerGroups = ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(ids).Where(n => n != null).ToList();
            }
        }

        public override string ToString() => Description;
    }
}
