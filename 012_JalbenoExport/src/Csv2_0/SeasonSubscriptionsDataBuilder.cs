/*
 * Exports season subscriptions to seasonsubscriptions.csv, one row per ts_DataSubscription.
 * InitializeFunctions supplies the row values, and GetMetaData describes the same six columns,
 * including relations from SubscriptionId to the subscriptions file and from SeasonId to
 * seasons.csv. The exported column names do not match the source property names one to one, so the
 * mapping in InitializeFunctions is the reference for which property feeds which column.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    public class SeasonSubscriptionsDataBuilder : CsvDataBuilder<ts_DataSubscription>,ICsvMetaDataProvider
    {
        public const string FileName = "seasonsubscriptions.csv";
        /// <summary>
        /// Its values come from the record's SubscriptionId property.
        /// </summary>
        public const string IdentityColumnName = "SeasonSubscriptionId";

        #region Overrides of ExportDataBuilder<SeasonSubscriptions>

        /// <summary>
        /// The exported names differ from the source properties: SeasonSubscriptionId holds
        /// SubscriptionId, SubscriptionId holds SubscriptionTypeId, ShortName holds Name and Name
        /// holds LongName. Only the two text columns pass through ConvertLineBreaks.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSubscription, object>>[] InitializeFunctions()
        {
            return new[]
                   {
                       Tuple.Create<string, Func<ts_DataSubscription, object>>(IdentityColumnName,data=>data.SubscriptionId),                       
                       Tuple.Create<string, Func<ts_DataSubscription, object>>("SubscriptionId",data=>data.SubscriptionTypeId),
                       Tuple.Create<string, Func<ts_DataSubscription, object>>("SeasonId",data=>data.SeasonId),
                       Tuple.Create<string, Func<ts_DataSubscription, object>>("ShortName",data=>ExportHelper.ConvertLineBreaks(data.Name)),
                       Tuple.Create<string, Func<ts_DataSubscription, object>>("Name",data=>ExportHelper.ConvertLineBreaks(data.LongName)),
                       Tuple.Create<string, Func<ts_DataSubscription, object>>("LastModifiedOn",data=>ExportHelper.GetInvariantLongDate(data.LastModified))
                   };
        }

        #endregion

        #region Implementation of ICsvMetaDataProvider

        /// <summary>
        /// Localized column names are taken from the source properties, not from the column names,
        /// so ShortName is localized via Name and Name via LongName.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The SubscriptionId column's relation targets the file and identity column of
            // SubscriptionsDataBuilder, so the type id held in that column is resolved against
            // that file.
            var result = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof (ts_DataSubscription_C), cultures),
                Columns =
                    new[]
                    {
                        new CsvColumn{Name=IdentityColumnName, DataType=CsvDataType.Int},
                        new CsvColumn{ Name="SubscriptionId", DataType = CsvDataType.Int,
                                      LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a=>a.SubscriptionTypeId,cultures),
                                      Relations = new[]{new CsvRelation{CsvFile = SubscriptionsDataBuilder.FileName,Column = SubscriptionsDataBuilder.IdentityColumnName}}},
                        new CsvColumn{ Name="SeasonId", DataType = CsvDataType.Int,
                                      LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a=>a.SeasonId,cultures),
                                      Relations = new[]{new CsvRelation{CsvFile = SeasonDataBuilder.FileName,Column = SeasonDataBuilder.IdentityColumnName}}},
                        new CsvColumn{Name="ShortName", DataType = CsvDataType.String,
                                      LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a=>a.Name,cultures)},
                        new CsvColumn{Name="Name", DataType = CsvDataType.String,
                                      LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a=>a.LongName,cultures)},
                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                    }
            };
            return result;
        }

        #endregion
    }
}
