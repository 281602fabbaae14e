/*
 * Maps a maturity row and resolves its time account and contract date through ts_evt.DataCache.
 * The contract date is kept in m_contractDate after the first read. The collection's
 * LoadContractDate can fill it ahead through the internal setter, and changing ContractDateId
 * clears it so the next read looks up the new date.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>An amount due on a contract date (a maturity), booked on a time account (table ContractDateMaturities).</summary>
    [ts_Table("ContractDateMaturityId", "ContractDateMaturities", "ContractDateMaturity")]
    public class ts_DataContractDateMaturity : ts_DataBase
    {
        private ts_DataContractDate m_contractDate;

        public int ContractDateMaturityId => Get<int>("ContractDateMaturityId");
        /// <summary>
        /// Clearing the held date keeps ContractDate from still returning the row of the old id.
        /// </summary>
        public int ContractDateId { get => Get<int>("ContractDateId"); set { Set("ContractDateId", value); m_contractDate = null; } }
        public int AccountId { get => Get<int>("AccountId"); set => Set("AccountId", value); }
        /// <summary>
        /// A null Amount in the row reads as 0.0.
        /// </summary>
        public double Amount { get => Get<double?>("Amount") ?? 0.0; set => Set("Amount", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }

        public ts_DataTimeAccount Account => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount_C, ts_DataTimeAccount>(AccountId);

        public ts_DataContractDate ContractDate
        {
            // Looked up only while the held value is null, so a lookup that yields null is
            // repeated on the next read.
            get => m_contractDate ??= ts_evt.DataCache.GetLoadedRow<ts_DataContractDate_C, ts_DataContractDate>(Connection, ContractDateId);
            internal set => m_contractDate = value;
        }

        /// <summary>The engagement of the maturity's contract date.</summary>
        public int ContractEngagementId => ContractDate?.ContractEngagementId ?? 0;
    }
}
