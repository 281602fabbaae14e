/*
 * Declares each column of seasons.csv as a static read-only CsvColumn; only the Name is set, so
 * this class holds no type or format for any column.
 */
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_0
{
    /// <summary>The columns of seasons.csv in CSV export 1.0, in file order.</summary>
    public static class SeasonFileSchema
    {
        public static readonly CsvColumn SeasonIdField = new CsvColumn { Name = "SeasonId" };
        public static readonly CsvColumn NameField = new CsvColumn { Name = "Name" };
        public static readonly CsvColumn StartField = new CsvColumn { Name = "Start" };
        public static readonly CsvColumn EndField = new CsvColumn { Name = "End" };
        /// <summary>
        /// The column name is LastModifiedOn, while the field is LastModifiedField.
        /// </summary>
        public static readonly CsvColumn LastModifiedField = new CsvColumn { Name = "LastModifiedOn" };
        public static readonly CsvColumn LastModifiedByField = new CsvColumn { Name = "LastModifiedBy" };
    }
}
