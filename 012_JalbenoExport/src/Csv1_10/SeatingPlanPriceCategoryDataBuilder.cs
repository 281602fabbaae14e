/*
 * Writes one CSV row per ts_DataSeatingPlan_PriceCategory record and supplies metadata for
 * seatingplanpricecategories.csv. InitializeFunctions reads four values per record: an id, a
 * seating plan id and the modification date and user. GetMetaData declares those four columns in
 * the same order and relates SeatingPlanId to seatingplans.csv. No column in either list takes a
 * value from a price category field beyond the record's own id.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10;

public class SeatingPlanPriceCategoryDataBuilder: CsvDataBuilder<ts_DataSeatingPlan_PriceCategory>, ICsvMetaDataProvider
{
    #region Properties

    public const string FileName = "seatingplanpricecategories.csv";



    /// <summary>
    /// Used in InitializeFunctions, in the identity column's metadata and inside DisplayFormat, so
    /// renaming it changes all three together.
    /// </summary>
    public const string IdentityColumnName = "SeatingPlanPriceCategoryId";

    #endregion

    #region Methods

    /// <summary>
    /// Only four columns are exported. The dates go through GetInvariantLongDate and the users
    /// through GetUserName, as in the other builders.
    /// </summary>
    protected override Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>[] InitializeFunctions()
    {
        return new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>[]
               {
                   new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>(IdentityColumnName, data => data.SeatingPlanPriceCategoryId),
                   new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("SeatingPlanId", data => data.SeatingPlanId),
                   new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                   new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
               };
    }

    #endregion

    #region ICsvMetaDataProvider Members

    /// <inheritdoc />
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        // DisplayFormat is built by concatenation to
        // "[SeatingPlanId][SeatingPlanPriceCategoryId]", naming two columns in brackets. The
        // file's localized names come from the SeatingPlanId property rather than from a type.
        return new CsvFile
               {
                   Name = FileName,
                   DisplayFormat = "[SeatingPlanId][" + IdentityColumnName + "]",
                   LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(b => b.SeatingPlanId, cultures),
                   Columns = new[]
                             {
                                 new CsvColumn
                                 {
                                     // The identity column has only a name and a type, without
                                     // localized names or relations.
                                     Name = IdentityColumnName,
                                     DataType = CsvDataType.Int
                                 },
                                 new CsvColumn
                                 {
                                     Name = "SeatingPlanId",
                                     DataType = CsvDataType.Int,
                                     LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(a => a.SeatingPlanId, cultures),
                                     Relations = new CsvRelation[]
                                                 {
                                                     new CsvRelation
                                                     {
                                                         // The relation points at seatingplans.csv, the same
                                                         // target used in seatinggroups.csv.
                                                         CsvFile = "seatingplans.csv",
                                                         Column = "SeatingPlanId"
                                                     }
                                                 }
                                 },
                                 ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                 ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                             }
               };
    }

    #endregion
}
