/*
 * Maps one loan position row: the resource object that is lent, the quantity, the fees per piece
 * and the dates. The two totals are computed on each read and are not stored. The resource object
 * is looked up in the shared data cache by its nullable id.
 */
using System;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A position of a loan: a resource object lent in a quantity, with its fees (table ResourceObjectBorrows).</summary>
    [ts_Table("Id", "ResourceObjectBorrows", "ResourceObjectBorrow")]
    public class ts_DataResourceObjectBorrow : ts_DataBase
    {
        public int ResourceObjectBorrowId => Get<int>("Id");
        public int? ResourceObjectBorrowSetId { get => Get<int?>("ResourceObjectBorrowSetId"); set => Set("ResourceObjectBorrowSetId", value); }
        public int? ResourceObjectId { get => Get<int?>("ResourceObjectId"); set => Set("ResourceObjectId", value); }
        public ts_DataResourceObject ResourceObject => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceObject_C, ts_DataResourceObject>(ResourceObjectId);
        public int Position { get => Get<int>("Position"); set => Set("Position", value); }
        public decimal? Quantity { get => Get<decimal?>("Quantity"); set => Set("Quantity", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>The rental fee per piece.</summary>
        public decimal? RentalFee { get => Get<decimal?>("RentalFee"); set => Set("RentalFee", value); }
        /// <summary>The cleaning cost per piece.</summary>
        public decimal? CleaningCost { get => Get<decimal?>("CleaningCost"); set => Set("CleaningCost", value); }
        /// <summary>
        /// Multiplies the fee per piece by the quantity, and a missing quantity counts as one
        /// piece. For example, a fee of 12.50 with quantity 4 gives 50.00, and the same fee with no
        /// quantity gives 12.50. A missing fee gives null, because lifted decimal arithmetic passes
        /// null through.
        /// </summary>
        public decimal? TotalNetPrice => RentalFee * (Quantity ?? 1);
        /// <summary>
        /// The same rule applies to cleaning: a null cost gives null, and a null quantity counts as
        /// one.
        /// </summary>
        public decimal? TotalNetCleaningPrice => CleaningCost * (Quantity ?? 1);
        public DateTime? StartDate { get => Get<DateTime?>("Start"); set => Set("Start", value); }
        public DateTime? EndDate { get => Get<DateTime?>("End"); set => Set("End", value); }
        public DateTime? ExpectedEndDate { get => Get<DateTime?>("ExpectedEndDate"); set => Set("ExpectedEndDate", value); }
    }
}
