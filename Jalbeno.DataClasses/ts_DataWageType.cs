namespace Jalbeno.DataClasses
{
    /// <summary>A wage type of the payroll (table WageTypes).</summary>
    [ts_Table("WageTypeId", "WageTypes", "WageType")]
    public class ts_DataWageType : ts_DataBase
    {
        public int WageTypeId => Get<int>("WageTypeId");
        /// <summary>The wage type's number in the payroll.</summary>
        public string Number { get => Get<string>("WageTypeNo"); set => Set("WageTypeNo", value); }
        public string Description { get => Get<string>("WageTypeDescription"); set => Set("WageTypeDescription", value); }
        public string InfoType { get => Get<string>("InfoType"); set => Set("InfoType", value); }
        public int? UnitId { get => Get<int?>("UnitId"); set => Set("UnitId", value); }
        /// <summary>The unit (currency) the wage type pays in; null when none is set.</summary>
        public Global.ts_DataCurrency Unit => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Global.ts_DataCurrency_C, Global.ts_DataCurrency>(UnitId);

        public override string ToString() => $"{Number} {Description}";
    }
}
