using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>A position of an order (table OrderPos) with its tax.</summary>
    [ts_Table("OrderPosId", "OrderPos", "OrderPoses")]
    public class ts_DataOrderPos : ts_DataBase
    {
        /// <summary>The kind of a position; its values are the stored numbers.</summary>
        public enum PositionTypes { }

        public int OrderPosId => Get<int>("OrderPosId");
        public int OrderId { get => Get<int>("OrderId"); set => Set("OrderId", value); }
        public int TaxesId { get => Get<int>("TaxesId"); set => Set("TaxesId", value); }
        public ts_DataTaxes Tax => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTaxes_C, ts_DataTaxes>(TaxesId);
    }
}
