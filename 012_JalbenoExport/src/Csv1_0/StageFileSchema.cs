/*
 * Declares each column of stages.csv as a shared static read-only CsvColumn whose initializer sets
 * only its Name.
 */
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_0
{
    /// <summary>The columns of stages.csv in CSV export 1.0, in file order.</summary>
    public static class StageFileSchema
    {
        public static readonly CsvColumn StageIdField = new CsvColumn { Name = "StageId" };
        public static readonly CsvColumn NameField = new CsvColumn { Name = "Name" };
        public static readonly CsvColumn SortField = new CsvColumn { Name = "Sort" };
        /// <summary>
        /// The field is ExternalStageField, but its column is named ExternalStageId.
        /// </summary>
        public static readonly CsvColumn ExternalStageField = new CsvColumn { Name = "ExternalStageId" };
        /// <summary>
        /// Seats, like every column here, has only a Name.
        /// </summary>
        public static readonly CsvColumn SeatsField = new CsvColumn { Name = "Seats" };
        public static readonly CsvColumn LastModifiedField = new CsvColumn { Name = "LastModifiedOn" };
        public static readonly CsvColumn LastModifiedByField = new CsvColumn { Name = "LastModifiedBy" };
    }
}
