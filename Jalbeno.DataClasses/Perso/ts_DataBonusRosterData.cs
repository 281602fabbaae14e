/*
 * Maps a row of BonusDutyRosterData to typed properties. The bonus, contract and cost unit are
 * read from their ids through the shared data cache on each access, and their setters write only
 * the id back to the row.
 */
using System;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A bonus booked for a contract on a duty-roster day, possibly on a cost unit (table BonusDutyRosterData).</summary>
    [ts_Table("BonusDutyRosterDataId", "BonusDutyRosterData", "BonusDutyRosterDatas")]
    public class ts_DataBonusRosterData : ts_DataBase
    {
        public int BonusDutyRosterDataId => Get<int>("BonusDutyRosterDataId");
        public int BonusId { get => Get<int>("BonusId"); set => Set("BonusId", value); }
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public int? CostUnitId { get => Get<int?>("CostUnitId"); set => Set("CostUnitId", value); }
        /// <summary>
        /// Only the calendar day is stored, so a time of day passed in is dropped, and the getter
        /// returns that date at midnight.
        /// </summary>
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", DateOnly.FromDateTime(value)); }
        /// <summary>
        /// The column holds single precision, so a value like 0.1 comes back as about 0.100000001
        /// rather than exactly 0.1.
        /// </summary>
        public double BonusValue { get => Get<float>("DataValue"); set => Set("DataValue", (float)value); }

        public ts_DataBonus BonusType
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBonus_C, ts_DataBonus>(BonusId);
            // The value is dereferenced, so it must not be null; the bonus always needs an id,
            // unlike the cost unit.
            set => BonusId = value.BonusId;
        }

        public ts_DataContract Contract
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataContract_C, ts_DataContract>(ContractId);
            set => ContractId = value.ContractId;
        }

        public ts_DataCostUnit CostUnit
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(CostUnitId);
            // Null is allowed here and clears CostUnitId, leaving the booking without a cost unit.
            set => CostUnitId = value?.CostUnitId;
        }

        /// <summary>
        /// Shows the bonus, the date in the current culture's short format and the value, e.g.
        /// "Night 03.02.2025 1.5".
        /// </summary>
        public override string ToString() => $"{BonusType} {Date:d} {BonusValue}";
    }
}
