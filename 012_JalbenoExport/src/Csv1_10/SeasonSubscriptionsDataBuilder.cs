/*
 * Writes one CSV row per ts_DataSubscription record and supplies matching metadata for
 * seasonsubscriptions.csv. InitializeFunctions lists seven (column name, value reader) pairs.
 * GetMetaData declares the same seven columns in the same order, including relations to
 * subscriptions.csv and seasons.csv. The CSV column names do not match the record's property names
 * one to one, so the mapping in InitializeFunctions is what ties each column to its source field.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10;

public class SeasonSubscriptionsDataBuilder: CsvDataBuilder<ts_DataSubscription>, ICsvMetaDataProvider
{
    #region Properties

    public const string FileName = "seasonsubscriptions.csv";
    /// <summary>
    /// Used by both InitializeFunctions and GetMetaData, so the first column has the same name in
    /// the rows and in the metadata.
    /// </summary>
    public const string IdentityColumnName = "SeasonSubscriptionId";

    #endregion

    #region Methods

    /// <summary>
    /// The mapping is shifted against the property names. The record's SubscriptionId fills the
    /// SeasonSubscriptionId column, and SubscriptionTypeId fills the column called SubscriptionId.
    /// Name becomes ShortName and LongName becomes Name. Both text values pass through
    /// ConvertLineBreaks before they are written.
    /// </summary>
    protected override Tuple<string, Func<ts_DataSubscription, object>>[] InitializeFunctions()
    {
        return new Tuple<string, Func<ts_DataSubscription, object>>[]
               {
                   new Tuple<string, Func<ts_DataSubscription, object>>(IdentityColumnName, data => data.SubscriptionId),
                   new Tuple<string, Func<ts_DataSubscription, object>>("SubscriptionId", data => data.SubscriptionTypeId),
                   new Tuple<string, Func<ts_DataSubscription, object>>("SeasonId", data => data.SeasonId),
                   new Tuple<string, Func<ts_DataSubscription, object>>("ShortName", data => ExportHelper.ConvertLineBreaks(data.Name)),
                   new Tuple<string, Func<ts_DataSubscription, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.LongName)),
                   new Tuple<string, Func<ts_DataSubscription, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                   new Tuple<string, Func<ts_DataSubscription, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
               };
    }

    #endregion

    #region ICsvMetaDataProvider Members

    /// <inheritdoc />
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        // DisplayFormat matches the Name column, which holds LongName. The file's localized names
        // come from ts_DataSubscription_C, a different type from the exported record type.
        return new CsvFile
               {
                   Name = FileName,
                   DisplayFormat = "Name",
                   LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSubscription_C), cultures),
                   Columns = new[]
                             {
                                 new CsvColumn
                                 {
                                     // The identity column gets a name and a type only, without
                                     // LocalizedNames or relations, unlike every other column in
                                     // this list.
                                     Name = IdentityColumnName,
                                     DataType = CsvDataType.Int
                                 },
                                 new CsvColumn
                                 {
                                     Name = "SubscriptionId",
                                     DataType = CsvDataType.Int,
                                     LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a => a.SubscriptionTypeId, cultures),
                                     Relations = new CsvRelation[]
                                                 {
                                                     new CsvRelation
                                                     {
                                                         // The values in this column are SubscriptionTypeId
                                                         // values, related to the SubscriptionId column of
                                                         // subscriptions.csv.
                                                         CsvFile = "subscriptions.csv",
                                                         Column = "SubscriptionId"
                                                     }
                                                 }
                                 },
                                 new CsvColumn
                                 {
                                     Name = "SeasonId",
                                     DataType = CsvDataType.Int,
                                     LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSubscription>(a => a.SeasonId, cultures),
                                     Relations = new CsvRelation[]
                                                 {
                                                     new CsvRelation
                                                     {
                                                         // Links each row's SeasonId to seasons.csv, the same
                                                         // target that seasonproductions.csv uses.
                                                         CsvFile = "seasons.csv",
                                                         Column = "SeasonId"
                                                     }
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
    }

    #endregion
}
