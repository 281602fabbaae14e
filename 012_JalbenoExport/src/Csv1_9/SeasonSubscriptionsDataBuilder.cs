// ReSharper disable All
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_9
{
    /// <summary>
    /// Exportimplementierung für Saisonabos (Tabellenname: seasonsubscriptions)
    /// </summary>
    public class SeasonSubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscription>, ICsvMetaDataProvider
    {
        /// <summary>
        /// File name reported as CsvFile.Name in GetMetaData for the season subscription table.
        /// </summary>
        public const string FileName = "seasonsubscriptions.csv";
        /// <summary>
        /// Header of the key column. Both the first tuple in InitializeFunctions and the first
        /// CsvColumn in GetMetaData use this constant, so changing it here keeps the data and the
        /// metadata in step.
        /// </summary>
        public const string IdentityColumnName = "SeasonSubscriptionId";

        /// <summary>
        /// Each tuple pairs a column header with a delegate that reads that column's value from one
        /// ts_DataSubscription. The seven tuples follow the same order as the columns declared in
        /// GetMetaData. Headers and properties differ: the identity column reads SubscriptionId,
        /// the column headed SubscriptionId reads SubscriptionTypeId, ShortName reads Name, and
        /// Name reads LongName.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSubscription, object>>[] InitializeFunctions()
        {
            // Text properties pass through ConvertLineBreaks, the modification date through
            // GetInvariantLongDate and the modifying user through GetUserName before being
            // returned as object. Id values are returned boxed as they are.
            return new[]
            {  
                new Tuple<string, Func<ts_DataSubscription, object>>(IdentityColumnName, data => data.SubscriptionId),
                // WICHTIG: . Bei den Methoden und den Properties auf die richtige groß bzw. Kleinschreibung achten. 
                // Der Export ist Case sensitiver als der übrige Code.
                new Tuple<string, Func<ts_DataSubscription, object>>("SubscriptionId", data => data.SubscriptionTypeId),
 
                new Tuple<string, Func<ts_DataSubscription, object>>("SeasonId", data => data.SeasonId),
                new Tuple<string, Func<ts_DataSubscription, object>>("ShortName", data => data.Name.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataSubscription, object>>("Name", data => data.LongName.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataSubscription, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                new Tuple<string, Func<ts_DataSubscription, object>>("LastModifiedBy", data => data.UserModified.GetUserName())
                        
            };
        }

        /// <summary>
        /// Describes seasonsubscriptions.csv for the given cultures, which are handed to every
        /// ExportHelper call that builds localized names. The file-level names come from the type
        /// ts_DataSubscription_C, while column names come from properties of ts_DataSubscription.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat names the Name column, which holds LongName, not ShortName. The
            // relations below give subscriptions.csv and seasons.csv as literal strings, so they
            // are not tied to any FileName constant.
            var csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSubscription_C), cultures),
                Columns =
                    new[]
                    {
                        new CsvColumn
                        {
                            // The identity column carries only a name and a data type, with
                            // neither localized names nor relations.
                            Name = IdentityColumnName,
                            DataType = CsvDataType.Int,
                        },

                        new CsvColumn
                        {
                            Name = "SubscriptionId",
                            DataType = CsvDataType.Int,
                            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a => a.SubscriptionTypeId, cultures),
                            Relations =
                                new[]
                                {
                                    new CsvRelation { CsvFile = "subscriptions.csv", Column = "SubscriptionId" }
                                }
                        },

                        new CsvColumn
                        {
                            Name = "SeasonId",
                            DataType = CsvDataType.Int,
                            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a => a.SeasonId, cultures),
                            Relations =
                                new[]
                                {
                                    new CsvRelation { CsvFile = "seasons.csv", Column = "SeasonId" }
                                }
                        },

                        new CsvColumn
                        {
                            Name = "ShortName",
                            DataType = CsvDataType.String,
                            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a => a.Name, cultures)
                        },

                        new CsvColumn
                        {
                            Name = "Name",
                            DataType = CsvDataType.String,
                            LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a => a.LongName, cultures)
                        },

                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                        ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                        
                    }
            };

            // Nothing is cached, so each call builds a new CsvFile with new column and relation
            // arrays.
            return csvFile;
        }
    }
}
