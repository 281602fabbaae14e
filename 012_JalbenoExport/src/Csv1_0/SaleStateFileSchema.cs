/*
 * Declares each column of salestates.csv as a shared static read-only CsvColumn whose initializer
 * sets nothing but its Name.
 */
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_0
{
    /// <summary>The columns of salestates.csv in CSV export 1.0, in file order.</summary>
    public static class SaleStateFileSchema
    {
        public static readonly CsvColumn SaleStateIdField = new CsvColumn { Name = "SaleStateId" };
        public static readonly CsvColumn ShortNameField = new CsvColumn { Name = "ShortName" };
        public static readonly CsvColumn NameField = new CsvColumn { Name = "Name" };
        /// <summary>
        /// InvariantName is a column of its own, next to ShortName and Name.
        /// </summary>
        public static readonly CsvColumn InvariantNameField = new CsvColumn { Name = "InvariantName" };
        /// <summary>
        /// As in every 1.0 schema here, the column is named LastModifiedOn, not after the field.
        /// </summary>
        public static readonly CsvColumn LastModifiedField = new CsvColumn { Name = "LastModifiedOn" };
        public static readonly CsvColumn LastModifiedByField = new CsvColumn { Name = "LastModifiedBy" };
    }
}
