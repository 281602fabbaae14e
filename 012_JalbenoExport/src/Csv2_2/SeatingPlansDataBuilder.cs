/*
 * Describes seating-plan rows for CSV export. InitializeFunctions maps each column name to a value
 * taken from a ts_DataSeatingPlan record. GetMetaData declares the same six columns, in the same
 * order, with types, localized captions and one relation. Name passes through ConvertLineBreaks,
 * IsInactive through ConvertBoolToString and LastModified through GetInvariantLongDateTime; the
 * other values are returned as read.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo.Ticketing;
using System;
using System.Globalization;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv2_2
{
  public class SeatingPlansDataBuilder : CsvDataBuilder<ts_DataSeatingPlan>, ICsvMetaDataProvider
  {
    /// <summary>
    /// SeatingPlanPriceCategoryDataBuilder names this constant in its SeatingPlanId relation, so
    /// changing it changes where that relation points.
    /// </summary>
    public const string FileName = "seatingplans.csv";
    public const string IdentityColumnName = "SeatingPlanId";

    /// <summary>
    /// The StageId column is filled from LocationId, so the CSV name differs from the record
    /// property. The metadata below pairs the two the same way for its caption.
    /// </summary>
    protected override Tuple<string, Func<ts_DataSeatingPlan, object>>[] InitializeFunctions()
    {
      return new Tuple<string, Func<ts_DataSeatingPlan, object>>[]
      {
                new Tuple<string, Func<ts_DataSeatingPlan, object>>(IdentityColumnName, data => data.SeatingPlanId),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("StageId", data => data.LocationId),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("OrderNo", data => data.OrderNo),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("IsInactive", data => ExportHelper.ConvertBoolToString(data.IsInactive)),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(data.LastModified))
      };

    }

    public CsvFile GetMetaData(params CultureInfo[] cultures)
    {
      // File-level localized names come from the type ts_DataSeatingPlan_C, while column captions
      // come from properties of ts_DataSeatingPlan. DisplayFormat names the Name column alone.
      CsvFile result = new CsvFile { Name = FileName, DisplayFormat = "Name", LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeatingPlan_C), cultures), };
      // StageId points to stages.csv by a literal file name, not a constant. IsInactive is
      // declared Boolean though its value comes from ConvertBoolToString.
      result.Columns = new[]
      {
                new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                new CsvColumn { Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.Name, cultures) },
                new CsvColumn { Name = "StageId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.LocationId, cultures), Relations = new[] { new  CsvRelation { CsvFile = "stages.csv", Column = "StageId" } } },
                new CsvColumn { Name = "OrderNo", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.OrderNo, cultures) },
                new CsvColumn { Name = "IsInactive", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.IsInactive, cultures) },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
			  };
      return result;
    }

  }
}
