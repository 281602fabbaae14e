using Aspose.Words.MailMerging;

namespace Jalbeno.Framework.Aspose.Word
{
    /// <summary>
    /// Define a data merge source for MailMerge
    /// </summary>
    public class AutomaticMailMergeDataSource
    {
        /// <summary>
        /// Datasource to merge
        /// </summary>
        public IMailMergeDataSource DataSource { get; set; }
        /// <summary>
        /// use corresponding datasource table. DataSource can be a collection of table names. (Subt-table name must be defined in "MAIL MERGE FIELDS")
        /// </summary>
        /// <seealso cref="DataSource"/>
        public bool InRegions { get; set; }
    }
}
