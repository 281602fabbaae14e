using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A bonus paid for a role on the activities its rules select, as a fixed value and/or by a salary level (table RoleBonus).</summary>
    [ts_Table("RoleBonuId", "RoleBonus", "RoleBonuses")]
    public class ts_DataRoleBonus : ts_DataBase
    {
        /// <summary>Whether the bonus is only the bonus, or also calculates a fee by the salary level.</summary>
        public enum CalculationOrSalary
        {
            OnlyBonus = 0,
            Calculation = 1,
            Salary = 2,
        }

        private FeeRuleSettings m_settings;

        public int RoleBonusId => Get<int>("RoleBonuId");
        public int RoleId { get => Get<int>("RoleId"); set => Set("RoleId", value); }
        public int BonusId { get => Get<int>("BonusId"); set => Set("BonusId", value); }
        public int TimeAccountId { get => Get<int>("TimeAccountId"); set => Set("TimeAccountId", value); }
        public int? SalaryLevelId { get => Get<int?>("SalaryLevelId"); set => Set("SalaryLevelId", value); }
        public double? BonusValue { get => Get<double?>("BonusValue"); set => Set("BonusValue", value); }
        public CalculationOrSalary IsCalculationOrSalary { get => Get<CalculationOrSalary>("IsCalculationOrSalary"); set => Set("IsCalculationOrSalary", value); }

        public ts_DataBonus Bonus => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBonus_C, ts_DataBonus>(BonusId);
        public ts_DataTimeAccount TimeAccount => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(TimeAccountId);
        public ts_DataSalaryLevel SalaryLevel => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSalaryLevel_C, ts_DataSalaryLevel>(SalaryLevelId);
        /// <summary>The bonus's name.</summary>
        public string Name => Bonus?.Name;

        public FeeRuleSettings FeeRuleSettings
        {
            get => m_settings ??= FeeRuleSettings.Parse(Get<string>("FeeRuleSettings"));
            set { m_settings = value; Set("FeeRuleSettings", value?.Serialize()); }
        }

        public override string ToString() => Name;
    }
}
