/*
 * Declares the columns of seasonproductions.csv: a season id and a production id per row, then the
 * two last-modified columns, each a static CsvColumn set only by Name.
 */
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_0
{
    /// <summary>The columns of seasonproductions.csv in CSV export 1.0, in file order.</summary>
    public static class SeasonProductionFileSchema
    {
        /// <summary>
        /// Same column name as SeasonFileSchema.SeasonIdField.
        /// </summary>
        public static readonly CsvColumn SeasonIdField = new CsvColumn { Name = "SeasonId" };
        public static readonly CsvColumn ProductionIdField = new CsvColumn { Name = "ProductionId" };
        public static readonly CsvColumn LastModifiedField = new CsvColumn { Name = "LastModifiedOn" };
        public static readonly CsvColumn LastModifiedByField = new CsvColumn { Name = "LastModifiedBy" };
    }
}
