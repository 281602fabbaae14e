/*
 * Describes seating-plan-to-price-category link rows for CSV export. InitializeFunctions pairs
 * each column name with a selector over a ts_DataSeatingPlan_PriceCategory record. GetMetaData
 * declares the same four columns, in the same order, with types and localized captions. Both lists
 * share names only through literals and IdentityColumnName, so renaming or reordering a column
 * needs the same change in both.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_2
{
  public class SeatingPlanPriceCategoryDataBuilder : CsvDataBuilder<ts_DataSeatingPlan_PriceCategory>, ICsvMetaDataProvider
  {
    /// <summary>
    /// Public so that other files can name this one in their relations, as the SeatingPlanId column
    /// here does with SeatingPlansDataBuilder.FileName.
    /// </summary>
    public const string FileName = "seatingplanpricecategories.csv";
    public const string IdentityColumnName = "SeatingPlanPriceCategoryId";

    /// <summary>
    /// The three ids are returned as read; only LastModified is reformatted, through
    /// GetInvariantLongDateTime.
    /// </summary>
    protected override Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>[] InitializeFunctions()
    {
      return new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>[]
      {
                new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>(IdentityColumnName, data => data.SeatingPlanPriceCategoryId),
                new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("SeatingPlanId", data => data.SeatingPlanId),
                new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("PriceCategoryId", data => data.PriceCategoryId),
                new Tuple<string, Func<ts_DataSeatingPlan_PriceCategory, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(data.LastModified))
      };
    }

    /// <summary>
    /// Only SeatingPlanId declares a relation, to SeatingPlanId in seatingplans.csv;
    /// PriceCategoryId carries none.
    /// </summary>
    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
      // DisplayFormat expands to [SeatingPlanId][SeatingPlanPriceCategoryId]. The file's localized
      // names come from the SeatingPlanId property rather than from the record type.
      var result = new CsvFile
      {
        Name = FileName,
        DisplayFormat = "[SeatingPlanId][" + IdentityColumnName + "]",
        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(b => b.SeatingPlanId, cultures),
        Columns = new[]
        {
                    new CsvColumn {Name = IdentityColumnName, DataType = CsvDataType.Int},
                    new CsvColumn
                    {
                      Name = "SeatingPlanId",
                      DataType = CsvDataType.Int,
                      LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(a
                        => a.SeatingPlanId, cultures),
                      Relations =
                        new[] { new CsvRelation { CsvFile = SeatingPlansDataBuilder.FileName, Column = "SeatingPlanId" } }
                    },
                    new CsvColumn
                    {
                      Name = "PriceCategoryId",
                      DataType = CsvDataType.Int,
                      LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan_PriceCategory>(a
                        => a.PriceCategoryId, cultures)
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
      };
      return result;
    }
  }
}
