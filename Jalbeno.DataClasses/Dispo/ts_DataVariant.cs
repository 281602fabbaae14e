using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A schedule variant (table Variants): the master schedule or an alternative plan of activities.</summary>
    [ts_Table("VariantId", "Variants", "Variant")]
    public class ts_DataVariant : ts_DataBase
    {
        public int VariantId => Get<int>("VariantId");
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string VariantName { get => Get<string>("VariantName"); set => Set("VariantName", value); }
        public string VariantDescription { get => Get<string>("VariantDescription"); set => Set("VariantDescription", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public bool IsMaster { get => Get<bool>("IsMaster"); set => Set("IsMaster", value); }
        /// <summary>An alternative plan, not the master schedule.</summary>
        public bool IsVariante => !IsMaster;
        public Zeitraum Period => GetPeriod("StartDate", "EndDate");

        public override string ToString() => VariantName;
    }
}
