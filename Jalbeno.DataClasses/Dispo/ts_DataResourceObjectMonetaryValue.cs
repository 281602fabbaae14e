using System;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The value of a resource object from a day on, with how it was valued (table ResourceObjectMonetaryValues).</summary>
    [ts_Table("ResourceObjectMonetaryValueId", "ResourceObjectMonetaryValues", "ResourceObjectMonetaryValue")]
    public class ts_DataResourceObjectMonetaryValue : ts_DataBase
    {
        public int ResourceObjectMonetaryValueId => Get<int>("ResourceObjectMonetaryValueId");
        public int ResourceObjectId { get => Get<int>("ResourceObjectId"); set => Set("ResourceObjectId", value); }
        public decimal? MonetaryValue { get => Get<decimal?>("MonetaryValue"); set => Set("MonetaryValue", value); }
        public DateTime? ValidFrom { get => Get<DateTime?>("ValidFrom"); set => Set("ValidFrom", value); }
        /// <summary>How the value was found (an appraisal, the purchase, ...).</summary>
        public string Valuation { get => Get<string>("Valuation"); set => Set("Valuation", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public int? MonetaryValueTypeId { get => Get<int?>("MonetaryValueTypeId"); set => Set("MonetaryValueTypeId", value); }

        public ts_DataResourceObject ResourceObject => ts_evt.DataCache.GetLoadedRow<ts_DataResourceObject_C, ts_DataResourceObject>(Connection, ResourceObjectId);
    }
}
