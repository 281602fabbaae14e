/*
 * Writes one CSV row per ts_DataSeatGroup record and supplies matching metadata for
 * seatinggroups.csv. InitializeFunctions gives one (column name, value reader) pair for each of
 * six columns. GetMetaData declares the same six columns in the same order, with types, localized
 * names and a relation from SeatingPlanId to seatingplans.csv. Both lists start with
 * IdentityColumnName, so the id column's name is kept in one place.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10;

public class SeatingGroupsDataBuilder: CsvDataBuilder<ts_DataSeatGroup>, ICsvMetaDataProvider
{
    #region Properties

    public const string FileName = "seatinggroups.csv";
    /// <summary>
    /// Shared by InitializeFunctions and GetMetaData, so the id column is named the same in the
    /// rows and in the metadata.
    /// </summary>
    public const string IdentityColumnName = "SeatingGroupId";

    #endregion

    #region Methods

    /// <summary>
    /// Name passes through ConvertLineBreaks. SeatingGroupId, SeatingPlanId and OrderNo are
    /// returned as they are, and the last two columns are formatted by ExportHelper.
    /// </summary>
    protected override Tuple<string, Func<ts_DataSeatGroup, object>>[] InitializeFunctions()
    {
        return new Tuple<string, Func<ts_DataSeatGroup, object>>[]
               {
                   new Tuple<string, Func<ts_DataSeatGroup, object>>(IdentityColumnName, data => data.SeatingGroupId),
                   new Tuple<string, Func<ts_DataSeatGroup, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                   new Tuple<string, Func<ts_DataSeatGroup, object>>("SeatingPlanId", data => data.SeatingPlanId),
                   new Tuple<string, Func<ts_DataSeatGroup, object>>("OrderNo", data => data.OrderNo),
                   new Tuple<string, Func<ts_DataSeatGroup, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                   new Tuple<string, Func<ts_DataSeatGroup, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
               };
    }

    #endregion

    #region ICsvMetaDataProvider Members

    /// <inheritdoc />
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        // DisplayFormat names the Name column. The file's localized names are read from the
        // ts_DataSeatGroup_C type, not from the exported record type.
        return new CsvFile
               {
                   Name = FileName,
                   DisplayFormat = "Name",
                   LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeatGroup_C), cultures),
                   Columns = new[]
                             {
                                 new CsvColumn
                                 {
                                     // The identity column has no LocalizedNames or relations;
                                     // every other column here has localized names.
                                     Name = IdentityColumnName,
                                     DataType = CsvDataType.Int
                                 },
                                 new CsvColumn
                                 {
                                     Name = "Name",
                                     DataType = CsvDataType.String,
                                     LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatGroup>(a => a.Name, cultures)
                                 },
                                 new CsvColumn
                                 {
                                     Name = "SeatingPlanId",
                                     DataType = CsvDataType.Int,
                                     LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatGroup>(a => a.SeatingPlanId, cultures),
                                     Relations = new CsvRelation[]
                                                 {
                                                     new CsvRelation
                                                     {
                                                         // Relation from SeatingPlanId to the same-named
                                                         // column of seatingplans.csv; the target file name
                                                         // is a literal.
                                                         CsvFile = "seatingplans.csv",
                                                         Column = "SeatingPlanId"
                                                     }
                                                 }
                                 },
                                 new CsvColumn
                                 {
                                     Name = "OrderNo",
                                     DataType = CsvDataType.Int,
                                     LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatGroup>(a => a.OrderNo, cultures)
                                 },
                                 ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                 ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                             }
               };
    }

    #endregion
}
