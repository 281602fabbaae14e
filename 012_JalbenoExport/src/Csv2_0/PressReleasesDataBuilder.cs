using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// DataBuilder for producing the CSV-file containing all press releases. 
    /// </summary>
    public class PressReleasesDataBuilder :
        CsvDataBuilder<ts_DataPressetext>,
        ICsvMetaDataProvider
    {
        /// <summary>
        /// The name of the CSV file.
        /// </summary>
        public const string FileName = "pressreleases.csv";

        /// <summary>
        /// This method returns a list of functional descriptions for each column. Each function
        /// takes a press release data object and transforms it into a string for the CSV file.
        /// All strings will be put into double-quotes automatically.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// All columns will be exported (including the optional ones).
        /// </remarks>
        protected override Tuple<string, Func<ts_DataPressetext, object?>>[] InitializeFunctions()
        {
            // The file has no identity column of its own. Rows are tied to activities through
            // ActivityId, so one activity can have several press releases. The title is taken from
            // OriginalTitle and the writer from Creator.
            return new[]
            {
                Tuple.Create<string, Func<ts_DataPressetext, object?>>(
                    "ActivityId",
                    data => data.ActivityId),
                Tuple.Create<string, Func<ts_DataPressetext, object?>>(
                    "Title",
                    data => ExportHelper.ConvertLineBreaks(data.OriginalTitle)),
                Tuple.Create<string, Func<ts_DataPressetext, object?>>(
                    "Writer",
                    data => ExportHelper.ConvertLineBreaks(data.Creator)),
                Tuple.Create<string, Func<ts_DataPressetext, object?>>(
                    "LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified))
            };
        }

        /// <summary>
        /// Describes pressreleases.csv for receivers, in the same column order as
        /// InitializeFunctions. The file's localized names come from the PressReleaseId property,
        /// even though that property is not exported as a column.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            return new CsvFile
            {
                Name = FileName,
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPressetext>(p => p.PressReleaseId, cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        // This column links to the ActivityId column of activities.csv. Changing
                        // the name on either side breaks the relation for receivers.
                        Name = "ActivityId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPressetext>(a => a.ActivityId, cultures),
                        Relations = new[] { new CsvRelation { CsvFile = "activities.csv", Column = "ActivityId" } }
                    },
                    new CsvColumn
                    {
                        Name = "Title",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPressetext>(a => a.OriginalTitle, cultures)
                    },
                    new CsvColumn
                    {
                        Name = "Writer",
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataPressetext>(a => a.Creator, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
        }
    }
}
