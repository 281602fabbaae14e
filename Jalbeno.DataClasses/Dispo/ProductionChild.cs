using System;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A part of a production as its time flow shows it: another production played in it (ChildProductionId), or the
    /// production itself for its own entries (IsItself). Sort is the position of the part's first entry; the change
    /// stamps are that entry's.
    /// </summary>
    public class ProductionChild
    {
        private readonly ts_DataProductionTimeFlow m_entry;

        public ProductionChild(ts_DataProductionTimeFlow entry) { m_entry = entry; }

        public int ParentProductionId => m_entry.ProductionId;
        public int ChildProductionId => m_entry.ChildProductionId ?? m_entry.ProductionId;
        public int Sort => m_entry.Position;
        public bool IsItself => ChildProductionId == ParentProductionId;
        public DateTime LastModified => m_entry.LastModified;
        public Security.ts_DataUser UserModified => m_entry.UserModified;

        public ts_DataProduction ParentProduction => m_entry.Production;
        public ts_DataProduction ChildProduction => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ChildProductionId);

        public override string ToString() => ChildProduction?.Title;
    }
}
