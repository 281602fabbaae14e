using System;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>An insurance of a resource object over a period, private or by the house (table ResourceObjectInsurances).</summary>
    [ts_Table("ResourceObjectInsuranceId", "ResourceObjectInsurances", "ResourceObjectInsurance")]
    public class ts_DataResourceObjectInsurance : ts_DataBase
    {
        public int ResourceObjectInsuranceId => Get<int>("ResourceObjectInsuranceId");
        public int ResourceObjectId { get => Get<int>("ResourceObjectId"); set => Set("ResourceObjectId", value); }
        public DateTime? Start { get => Get<DateTime?>("Start"); set => Set("Start", value); }
        public DateTime? End { get => Get<DateTime?>("End"); set => Set("End", value); }
        /// <summary>Insured privately (by the person) rather than by the house.</summary>
        public bool IsPrivateInsurance { get => Get<bool>("IsPrivateInsurance"); set => Set("IsPrivateInsurance", value); }
        public decimal? InsuranceValue { get => Get<decimal?>("InsuranceValue"); set => Set("InsuranceValue", value); }
        public decimal? Deductible { get => Get<decimal?>("Deductible"); set => Set("Deductible", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public string GroupName { get => Get<string>("GroupName"); set => Set("GroupName", value); }

        public ts_DataResourceObject ResourceObject => ts_evt.DataCache.GetLoadedRow<ts_DataResourceObject_C, ts_DataResourceObject>(Connection, ResourceObjectId);

        /// <summary>Whether the insurance covers the day (an open start or end is unbounded).</summary>
        public bool IsValidOn(DateTime day) => (Start == null || Start.Value.Date <= day.Date) && (End == null || End.Value.Date >= day.Date);
    }
}
