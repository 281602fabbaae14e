/*
 * Turns ts_DataActivityStatus records into rows of activityStatus.csv, and describes that file's
 * columns for the given cultures. InitializeFunctions maps each column name to a reader over one
 * record. It sends the Name, PrintName and StatusType text through ExportHelper.ConvertLineBreaks
 * and the modification date through GetInvariantLongDateTime. GetMetaData describes the same
 * columns and marks ActivityStatusId as an Int column. That name is kept in IdentityColumnName so
 * both methods use one string.
 */
using System.Globalization;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_2
{
    /// <summary>
    /// Builds results for <seealso cref="ts_DataActivityStatus"/>.
    /// </summary>
    public class ActivityStatusDataBuilder : CsvDataBuilder<ts_DataActivityStatus>, ICsvMetaDataProvider
    {
        /// <summary>
        /// The name of the file to be used to store export results.
        /// </summary>
        public const string FileName = "activityStatus.csv";

        /// <summary>
        /// The name of the primary key column.
        /// </summary>
        public const string IdentityColumnName = "ActivityStatusId";

        /// <inheritdoc />
        protected override System.Tuple<string, System.Func<ts_DataActivityStatus, object>>[] InitializeFunctions() => new System.Tuple<string, System.Func<ts_DataActivityStatus, object>>[]
        {
            System.Tuple.Create<string, System.Func<ts_DataActivityStatus, object>>(ActivityStatusDataBuilder.IdentityColumnName, (ass) => ass.ActivityStatusId),
            System.Tuple.Create<string, System.Func<ts_DataActivityStatus, object>>("Name", (ass) => ExportHelper.ConvertLineBreaks(ass.Name)),
            System.Tuple.Create<string, System.Func<ts_DataActivityStatus, object>>("PrintName", (ass) => ExportHelper.ConvertLineBreaks(ass.PrintName)),
            System.Tuple.Create<string, System.Func<ts_DataActivityStatus, object>>("StatusType", (ass) => ExportHelper.ConvertLineBreaks(ass.Status.ToString())),
            System.Tuple.Create<string, System.Func<ts_DataActivityStatus, object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDateTime(data.LastModified)),
        };

        /// <inheritdoc />
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
#pragma warning disable format
            return new CsvFile()
            {
                Name                = ActivityStatusDataBuilder.FileName,

                DisplayFormat       = "Name",
                LocalizedNames      = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataActivityStatus_C), cultures),

                // define columns
                Columns = new CsvColumn[]
                {
                    new CsvColumn()
                    {
                        // The identity column is the only one here without LocalizedNames.
                        // StatusType, below, takes its captions from the Status property, while
                        // its values are the text from Status.ToString().
                        Name = ActivityStatusDataBuilder.IdentityColumnName,

                        DataType = CsvDataType.Int
                    },
                    new CsvColumn()
                    {
                        Name = "PrintName",

                        DataType            = CsvDataType.String,
                        LocalizedNames      = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityStatus>(a => a.PrintName, cultures)
                    },
                    new CsvColumn()
                    {
                        Name = "Name",

                        DataType            = CsvDataType.String,
                        LocalizedNames      = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityStatus>(a => a.Name, cultures)
                    },
                    new CsvColumn()
                    {
                        Name = "StatusType",

                        DataType            = CsvDataType.String,
                        LocalizedNames      = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityStatus>(a => a.Status, cultures),
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
            };
#pragma warning restore format
        }
    }
}
