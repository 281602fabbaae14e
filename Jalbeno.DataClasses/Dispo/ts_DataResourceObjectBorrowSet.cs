/*
 * Maps one loan header row: the recipient, an optional production, the dates, a cleaning lump sum,
 * and percentages for deposit, discount and tax. Person and production are looked up in the shared
 * data cache from their nullable ids on every read, so they always reflect the current ids. The
 * positions are queried once, filtered by this set's id and sorted by Position, and then kept in a
 * private field. A set that has not been saved yet gets an empty list and runs no query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A loan (delivery slip) of resource objects to a person, possibly for a production (table ResourceObjectBorrowSets).</summary>
    [ts_Table("ResourceObjectBorrowSetId", "ResourceObjectBorrowSets", "ResourceObjectBorrowSet")]
    public class ts_DataResourceObjectBorrowSet : ts_DataBase
    {
        /// <summary>
        /// Holds the positions after the first read of BorrowSetPositions and is never reset here,
        /// so position rows saved later are not seen by this instance. If the set was still new at
        /// its first read, the cached empty list stays after the set is saved.
        /// </summary>
        private List<ts_DataResourceObjectBorrow> m_positions;

        public int ResourceObjectBorrowSetId => Get<int>("ResourceObjectBorrowSetId");
        public int SetNumber { get => Get<int>("SetNumber"); set => Set("SetNumber", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        /// <summary>The recipient.</summary>
        public int? PersonId { get => Get<int?>("PersonId"); set => Set("PersonId", value); }
        /// <summary>
        /// This is looked up on each read rather than stored, so changing PersonId changes the
        /// result at once.
        /// </summary>
        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
        public int? ProductionId { get => Get<int?>("ProductionId"); set => Set("ProductionId", value); }
        public ts_DataProduction Production => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);
        public DateTime? StartDate { get => Get<DateTime?>("StartDate"); set => Set("StartDate", value); }
        public DateTime? EndDate { get => Get<DateTime?>("EndDate"); set => Set("EndDate", value); }
        public DateTime? ExpectedEndDate { get => Get<DateTime?>("ExpectedEndDate"); set => Set("ExpectedEndDate", value); }
        /// <summary>The cleaning lump sum.</summary>
        public decimal? LumpSum { get => Get<decimal?>("LumpSum"); set => Set("LumpSum", value); }
        /// <summary>The deposit in percent of the list price.</summary>
        public decimal? DepositPercentage { get => Get<decimal?>("DepositPercentage"); set => Set("DepositPercentage", value); }
        /// <summary>
        /// Stored as entered. This class does not apply the discount, deposit or tax percentages to
        /// any total.
        /// </summary>
        public decimal? DiscountPercentage { get => Get<decimal?>("DiscountPercentage"); set => Set("DiscountPercentage", value); }
        public decimal? TaxPercentage { get => Get<decimal?>("TaxPercentage"); set => Set("TaxPercentage", value); }
        public string ProjectSubject { get => Get<string>("ProjectSubject"); set => Set("ProjectSubject", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        public string Lender { get => Get<string>("Lender"); set => Set("Lender", value); }

        /// <summary>The positions of the loan in position order, read on first use.</summary>
        public IList<ts_DataResourceObjectBorrow> BorrowSetPositions
            => m_positions ??= IsNew ? new List<ts_DataResourceObjectBorrow>()
                : new ts_DataResourceObjectBorrow_C(Connection ?? ts_evt.aktConnection, this).OrderBy(n => n.Position).ToList();

        public override string ToString() => Name;
    }
}
