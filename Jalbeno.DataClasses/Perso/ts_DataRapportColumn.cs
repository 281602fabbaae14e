using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A column of a rapport (time sheet): a time account shown, with its headers, factor and wage type (table RapportColumns).</summary>
    [ts_Table("RapportColumnId", "RapportColumns", "RapportColumn")]
    public class ts_DataRapportColumn : ts_DataBase
    {
        public int RapportColumnId => Get<int>("RapportColumnId");
        public int RapportId { get => Get<int>("RapportId"); set => Set("RapportId", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }
        public int TimeAccountId { get => Get<int>("TimeAccountId"); set => Set("TimeAccountId", value); }
        public string HeaderText1 { get => Get<string>("HeaderText1"); set => Set("HeaderText1", value); }
        public string HeaderText2 { get => Get<string>("HeaderText2"); set => Set("HeaderText2", value); }
        public float Factor { get => Get<float>("Factor"); set => Set("Factor", value); }
        public int? WageTypeId { get => Get<int?>("WageTypeId"); set => Set("WageTypeId", value); }

        public ts_DataTimeAccount TimeAccount => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(TimeAccountId);
        public ts_DataWageType WageType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWageType_C, ts_DataWageType>(WageTypeId);
    }
}
