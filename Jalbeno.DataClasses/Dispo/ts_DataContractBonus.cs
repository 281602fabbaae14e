/*
 * Row of the ContractBonus table linking a contract to a bonus, with cache lookups for both by id
 * and fee rule settings parsed from a text column on first use and kept in a field.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A bonus a contract gets: a fixed value, or the bonus's value on the activities its rules select (table ContractBonus).</summary>
    [ts_Table("ContractBonuId", "ContractBonus", "ContractBonuses")]
    public class ts_DataContractBonus : ts_DataBase
    {
        /// <summary>
        /// Filled on the first read of FeeRuleSettings and replaced by its setter; a change to the
        /// column made any other way leaves this cached value as it was.
        /// </summary>
        private FeeRuleSettings m_settings;

        /// <summary>
        /// The key column is named ContractBonuId, as in the table attribute.
        /// </summary>
        public int ContractBonusId => Get<int>("ContractBonuId");
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public int BonusId { get => Get<int>("BonusId"); set => Set("BonusId", value); }
        public double? FixBonusValue { get => Get<double?>("FixBonusValue"); set => Set("FixBonusValue", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        public ts_DataContract Contract => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContract_C, ts_DataContract>(ContractId);
        public ts_DataBonus Bonus => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBonus_C, ts_DataBonus>(BonusId);

        /// <summary>
        /// Checks only the raw column text, so it never triggers parsing.
        /// </summary>
        public bool HasFeeRuleSettings => !string.IsNullOrEmpty(Get<string>("FeeRuleSettings"));
        public FeeRuleSettings FeeRuleSettings
        {
            get => m_settings ??= FeeRuleSettings.Parse(Get<string>("FeeRuleSettings"));
            set { m_settings = value; Set("FeeRuleSettings", value?.Serialize()); }
        }
    }
}
