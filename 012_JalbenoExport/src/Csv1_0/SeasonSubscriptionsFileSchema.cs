using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_0
{
    /// <summary>The columns of seasonsubscriptions.csv in CSV export 1.0, in file order.</summary>
    public static class SeasonSubscriptionsFileSchema
    {
        /// <summary>
        /// Declares each column of seasonsubscriptions.csv as a static read-only CsvColumn, set
        /// only by Name.
        /// </summary>
        public static readonly CsvColumn SeasonSubscriptionIdField = new CsvColumn { Name = "SeasonSubscriptionId" };
        /// <summary>
        /// SubscriptionId and SeasonId use the same column names as the id columns of
        /// SubscriptionsFileSchema and SeasonFileSchema, beside this row's own
        /// SeasonSubscriptionId.
        /// </summary>
        public static readonly CsvColumn SubscriptionIdField = new CsvColumn { Name = "SubscriptionId" };
        public static readonly CsvColumn SeasonIdField = new CsvColumn { Name = "SeasonId" };
        public static readonly CsvColumn ShortNameField = new CsvColumn { Name = "ShortName" };
        public static readonly CsvColumn NameField = new CsvColumn { Name = "Name" };
        public static readonly CsvColumn LastModifiedField = new CsvColumn { Name = "LastModifiedOn" };
        public static readonly CsvColumn LastModifiedByField = new CsvColumn { Name = "LastModifiedBy" };
    }
}
