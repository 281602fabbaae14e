using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>
    /// A bonus of a production for the members of a department (of one gender, or any), from a number of casts on, on the
    /// activities its rules select (table ProductionBonus).
    /// </summary>
    [ts_Table("ProductionBonuId", "ProductionBonus", "ProductionBonuses")]
    public class ts_DataProductionBonus : ts_DataBase
    {
        private FeeRuleSettings m_settings;

        public int ProductionBonusId => Get<int>("ProductionBonuId");
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int BonusId { get => Get<int>("BonusId"); set => Set("BonusId", value); }
        public int? DepartmentId { get => Get<int?>("DepartmentId"); set => Set("DepartmentId", value); }
        public ts_DataBodyMeasure.tsGender IsMale { get => Get<ts_DataBodyMeasure.tsGender>("IsMale"); set => Set("IsMale", value); }
        /// <summary>The bonus is paid from the cast after this many on.</summary>
        public int FromCount { get => Get<int>("FromCount"); set => Set("FromCount", value); }
        public double? FixBonusValue { get => Get<double?>("FixBonusValue"); set => Set("FixBonusValue", value); }

        public ts_DataProduction Production => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);
        public ts_DataBonus Bonus => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBonus_C, ts_DataBonus>(BonusId);

        public FeeRuleSettings FeeRuleSettings
        {
            get => m_settings ??= FeeRuleSettings.Parse(Get<string>("FeeRuleSettings"));
            set { m_settings = value; Set("FeeRuleSettings", value?.Serialize()); }
        }
    }
}
