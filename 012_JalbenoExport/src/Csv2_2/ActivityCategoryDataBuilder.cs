/*
 * Describes the CSV file of activity types in two matching views. InitializeFunctions pairs each
 * column name with a function that turns an activity type into its cell value, using ExportHelper
 * for text, bool and date conversion. GetMetaData lists the same eight columns in the same order,
 * with data types and localized header names. A column added, renamed or moved in one list must be
 * changed in the other too.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv2_2;

public class ActivityCategoryDataBuilder : CsvDataBuilder<Jalbeno.DataClasses.Dispo.ts_DataActivityType>, ICsvMetaDataProvider
{
  /// <summary>
  /// Also serves as the Name of the file metadata.
  /// </summary>
  public const string FileName = "activitytypes.csv";
  /// <summary>
  /// Equal to nameof(ActivityTypeId), so the data column and the metadata column carry the same
  /// name.
  /// </summary>
  public const string IdentityColumnName = "ActivityTypeId";

  /// <summary>
  /// Text columns get escaped line breaks, the three flags "0"/"1", and LastModifiedOn is a date
  /// and time to the minute, empty for the default date. PublishName reads PrintName.
  /// </summary>
  protected override Tuple<string, Func<Jalbeno.DataClasses.Dispo.ts_DataActivityType, object>>[] InitializeFunctions()
  {
    return new[]
    {
      Tuple.Create<string, Func<Jalbeno.DataClasses.Dispo.ts_DataActivityType, object>>(IdentityColumnName, activityCategory => activityCategory.ActivityTypeId),
      Tuple.Create<string, Func<Jalbeno.DataClasses.Dispo.ts_DataActivityType, object>>("Name", activityCategory => ExportHelper.ConvertLineBreaks(activityCategory.Name)),
      Tuple.Create<string, Func<Jalbeno.DataClasses.Dispo.ts_DataActivityType, object>>("PublishName", activityCategory => ExportHelper.ConvertLineBreaks(activityCategory.PrintName)),
      Tuple.Create<string, Func<Jalbeno.DataClasses.Dispo.ts_DataActivityType, object>>("ActivityTypeCategory", activityCategory => activityCategory.ActivityTypeCategory.GetVal()),
      Tuple.Create<string, Func<Jalbeno.DataClasses.Dispo.ts_DataActivityType, object>>("IsPerformance", activityCategory => ExportHelper.ConvertBoolToString(activityCategory.IsPerformance)),
      Tuple.Create<string, Func<Jalbeno.DataClasses.Dispo.ts_DataActivityType, object>>("IsPublic", activityCategory => ExportHelper.ConvertBoolToString(activityCategory.IsPublic)),
      Tuple.Create<string, Func<Jalbeno.DataClasses.Dispo.ts_DataActivityType, object>>("IsPremiere", activityCategory => ExportHelper.ConvertBoolToString(activityCategory.IsPremiere)),
      Tuple.Create<string, Func<Jalbeno.DataClasses.Dispo.ts_DataActivityType, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDateTime(data.LastModified)),
    };
  }

  /// <summary>
  /// DisplayFormat points at the Name column. The file's names come from the
  /// MasterDataTypeInfoAttribute of ts_DataActivityType_C and may be null; header lists are null
  /// for properties without a localized DisplayAttribute.
  /// </summary>
  public Framework.Csv.MetaData.CsvFile GetMetaData(params CultureInfo[] cultures)
  {
    return new Framework.Csv.MetaData.CsvFile
    {
      Name = FileName,
      DisplayFormat = nameof(Jalbeno.DataClasses.Dispo.ts_DataActivityType.Name),
      LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(Jalbeno.DataClasses.Dispo.ts_DataActivityType_C), cultures),
      Columns = new[]
      {
        new Framework.Csv.MetaData.CsvColumn
        {
          // The id and the flag columns get no localized names.
          Name = nameof(Jalbeno.DataClasses.Dispo.ts_DataActivityType.ActivityTypeId),
          DataType = Framework.Csv.MetaData.CsvDataType.Int,
        },
        new Framework.Csv.MetaData.CsvColumn
        {
          Name = nameof(Jalbeno.DataClasses.Dispo.ts_DataActivityType.Name),
          DataType = Framework.Csv.MetaData.CsvDataType.String,
          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<Jalbeno.DataClasses.Dispo.ts_DataActivityType>(a => a.Name, cultures),
        },
        new Framework.Csv.MetaData.CsvColumn
        {
          Name = "PublishName",
          DataType = Framework.Csv.MetaData.CsvDataType.String,
          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<Jalbeno.DataClasses.Dispo.ts_DataActivityType>(a => a.PrintName, cultures),
        },
        new Framework.Csv.MetaData.CsvColumn
        {
          Name = nameof(Jalbeno.DataClasses.Dispo.ts_DataActivityType.ActivityTypeCategory),
          DataType = Framework.Csv.MetaData.CsvDataType.CreateEnumDataType<Jalbeno.DataTypes.Enums.ActivityTypeCategory>(cultures),
          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<Jalbeno.DataClasses.Dispo.ts_DataActivityType>(a => a.ActivityTypeCategory, cultures),
        },
        new Framework.Csv.MetaData.CsvColumn
        {
          Name = nameof(Jalbeno.DataClasses.Dispo.ts_DataActivityType.IsPerformance),
          DataType = Framework.Csv.MetaData.CsvDataType.Boolean,
        },
        new Framework.Csv.MetaData.CsvColumn
        {
          Name = nameof(Jalbeno.DataClasses.Dispo.ts_DataActivityType.IsPublic),
          DataType = Framework.Csv.MetaData.CsvDataType.Boolean,
        },
        new Framework.Csv.MetaData.CsvColumn
        {
          Name = nameof(Jalbeno.DataClasses.Dispo.ts_DataActivityType.IsPremiere),
          DataType = Framework.Csv.MetaData.CsvDataType.Boolean,
        },
        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
      },
    };
  }
}
