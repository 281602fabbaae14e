/*
 * Turns activities into rows of the activities CSV export and describes that file's columns for
 * metadata consumers. InitializeFunctions gives an ordered list of column names, each paired with
 * a function that pulls one cell value from an activity. GetMetaData separately declares each
 * column's type and localized names, and links id columns to other export files. The two members
 * share only the FileName and IdentityColumnName constants. Every other column name is a repeated
 * string literal, so a rename must be made in both places. The LastModifiedOn cell is computed per
 * row by LastModifiedOnWholeActivity, which the row function calls on this instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq.Expressions;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
  /// <summary>
  /// Feeds rows to the CsvDataBuilder base through InitializeFunctions and answers
  /// ICsvMetaDataProvider through GetMetaData. The class holds no state of its own, so both members
  /// depend only on their arguments.
  /// </summary>
  public class ActivityDataBuilder : CsvDataBuilder<ts_DataActivity>, ICsvMetaDataProvider
  {
    /// <summary>
    /// Used as the metadata file name and as the target file of the ParentActivityId self-relation.
    /// Changing it moves both, and other files' relations that refer to "activities.csv" by literal
    /// would no longer match.
    /// </summary>
    public const string FileName = "activities.csv";
    /// <summary>
    /// Header of the first row column and name of the matching metadata column. ParentActivityId's
    /// relation also points at it, so parent ids resolve against this same file.
    /// </summary>
    public const string IdentityColumnName = "ActivityId";

    /// <summary>
    /// Builds the column list once per call, as name and extractor pairs in the order shown, and
    /// each extractor returns an object for a single activity. Null-prone members are guarded
    /// inline. A missing AuffDetails gives an empty ChangeNote, a missing CostUnit gives an empty
    /// CostUnitId, and a ParentActivityId without a value becomes an empty string instead of null.
    /// The ?? fallback is reached only on that no-value branch, because ToString never returns null
    /// here.
    /// </summary>
    protected override Tuple<string, Func<ts_DataActivity, object>>[] InitializeFunctions()
    {
      // Values go through the ExportHelper converters by kind. Flags use ConvertBoolToString,
      // dates use GetInvariantLongDate, times use GetTime, and text cells mostly use
      // ConvertLineBreaks. Note and ExternalActivityId are passed through unchanged.
      // AlternativeTitle and Writer read known production field data instead of plain activity
      // properties. LastModifiedOn calls the method below for each row, so its cost is paid per
      // exported activity.
      return new []
             {
               Tuple.Create<string, Func<ts_DataActivity, object>>(IdentityColumnName, data => data.ActivityId),
               Tuple.Create<string, Func<ts_DataActivity, object>>("ActivityCategoryId", data => data.ActivityTypeId),
               Tuple.Create<string, Func<ts_DataActivity, object>>("StageId", data => data.LocationId),
               Tuple.Create<string, Func<ts_DataActivity, object>>("ProductionId", data => data.ProductionId),
               Tuple.Create<string, Func<ts_DataActivity, object>>("Date", (data) => ExportHelper.GetInvariantLongDate(data.Date)),
               Tuple.Create<string, Func<ts_DataActivity, object>>("StartTime", (data) => ExportHelper.GetTime(data.Start)),
               Tuple.Create<string, Func<ts_DataActivity, object>>("EndTime", (data) => ExportHelper.GetTime(data.End)),
               Tuple.Create<string, Func<ts_DataActivity, object>>("PrintStartTime", (data) => ExportHelper.ConvertBoolToString(data.PrintStart)),
               Tuple.Create<string, Func<ts_DataActivity, object>>("PrintEndTime", (data) => ExportHelper.ConvertBoolToString(data.PrintEnd)),
               Tuple.Create<string, Func<ts_DataActivity, object>>("InternalTitle", (data) => ExportHelper.ConvertLineBreaks(data.AlternativeTitle)),
               Tuple.Create<string, Func<ts_DataActivity, object>>("AlternativeTitle", (data) => ExportHelper.ConvertLineBreaks(data.GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.ProductionName))),
               Tuple.Create<string, Func<ts_DataActivity, object>>("Writer", (data) => ExportHelper.ConvertLineBreaks(data.GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.Writer))),
               Tuple.Create<string, Func<ts_DataActivity, object>>("ActivityStatusId", data => data.ActivityStatusId),
               Tuple.Create<string, Func<ts_DataActivity, object>>("PriceGroupId", data => data.PriceCategoryId),
               Tuple.Create<string, Func<ts_DataActivity, object>>("PublishInWeb", (data) => ExportHelper.ConvertBoolToString(data.PublishWeb)),
               Tuple.Create<string, Func<ts_DataActivity, object>>("StartWebPublishingOn", (data) => ExportHelper.GetInvariantLongDate(data.StartWeb)),
               Tuple.Create<string, Func<ts_DataActivity, object>>("PublishInSale", (data) => ExportHelper.ConvertBoolToString(data.PublishVK)),
               Tuple.Create<string, Func<ts_DataActivity, object>>("StartSalePublishingOn", (data) => ExportHelper.GetInvariantLongDate(data.StartVK)),
               Tuple.Create<string, Func<ts_DataActivity, object>>("SaleStateId", (data) => ExportHelper.GetStringValue(data.SaleStateId)),
               Tuple.Create<string, Func<ts_DataActivity, object>>("ExternalActivityId", (data) => data.ExterneSpielplanID),
               Tuple.Create<string, Func<ts_DataActivity, object>>("ChangeNote", (data) => data.AuffDetails == null ? string.Empty : ExportHelper.ConvertLineBreaks(data.AuffDetails.PublicChangeNote)),
               Tuple.Create<string, Func<ts_DataActivity, object>>("Note", (data) => data.BemerkungOnly),
               Tuple.Create<string, Func<ts_DataActivity, object>>("CostUnitId", (data) => data.CostUnit != null ? data.CostUnit.CostUnitId.ToString() : string.Empty),
               Tuple.Create<string, Func<ts_DataActivity, object>>("ParentActivityId", (data) => (data.ParentActivityId.HasValue ? data.ParentActivityId.Value.ToString("D") : null) ?? string.Empty),
               Tuple.Create<string, Func<ts_DataActivity, object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDate(LastModifiedOnWholeActivity(data)))
             };
    }

    /// <summary>
    /// Returns the latest of three timestamps: the activity's own whole-activity value and the
    /// LastModified of its production-name and writer field data. Editing either of those fields
    /// therefore moves the exported LastModifiedOn forward. Example: activity at 10:00, production
    /// name at 11:30, no writer data, result 11:30. With writer data at 12:15 as well, the result
    /// is 12:15.
    /// </summary>
    [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
    public DateTime LastModifiedOnWholeActivity(ts_DataActivity activity)
    {
      // The activity's own timestamp is the starting value. The field checks below can only raise
      // it, never lower it.
      DateTime lastModified = activity.LastModifiedOnWholeActivity;
      // Null when the activity has no production-name field data, in which case this step is
      // skipped.
      var data = activity.GetKnownFieldDataObject(ts_DataProductionFieldTypes.KnownFields.ProductionName);
      // A strict comparison, so a field timestamp equal to the current value leaves it unchanged.
      // The cast applies only after the comparison has succeeded.
      if (data != null && data.LastModified > lastModified)
        lastModified = (DateTime) data.LastModified;
      // The variable is reused for the writer field. This check compares against the value
      // possibly raised by the production-name step, so the result is the maximum of all three
      // whatever the order of the checks.
      data = activity.GetKnownFieldDataObject(ts_DataProductionFieldTypes.KnownFields.Writer);
      if (data != null && data.LastModified > lastModified)
        lastModified = (DateTime)data.LastModified;
      // When neither field has data, this is the activity's own timestamp unchanged.
      return lastModified;
    }

    /// <summary>
    /// Builds a new CsvFile description on every call. The cultures array is passed to each
    /// localized-name and enum helper, and because it is a params array, callers may pass any
    /// number of cultures, including none. Relations name another export file and one of its
    /// columns, which is how consumers join this file's id columns to categories, stages,
    /// productions, price groups and sale states. The ParentActivityId relation refers back to this
    /// file.
    /// </summary>
    public Jalbeno.Framework.Csv.MetaData.CsvFile GetMetaData(params CultureInfo[] cultures)
    {
        // The bracketed tokens in DisplayFormat are column names declared below, so renaming Date,
        // StartTime, ActivityCategoryId or StageId requires changing this string too. The file's
        // own localized names come from the ActivityId property.
        return new Jalbeno.Framework.Csv.MetaData.CsvFile
        {
          Name = FileName,
          DisplayFormat = "[Date] [StartTime] [ActivityCategoryId] [StageId]",
          LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ActivityId, 
            cultures),
          Columns = new[]
                     {
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           // Identity column, typed Int, and the target of the ParentActivityId
                           // relation at the end of this list. AlternativeTitle and Writer further
                           // down set no LocalizedNames. ActivityStatusId gets an enum data type
                           // built from ts_AuffStatus for the given cultures instead of a plain
                           // Int. Date, time and LastModifiedOn columns come from ExportHelper
                           // factories rather than inline initializers.
                           Name = IdentityColumnName, 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.Int,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ActivityId, 
                                          cultures),
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "ActivityCategoryId", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.Int,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ActivityTypeId, 
                                          cultures), 
                           Relations = new[] { new Jalbeno.Framework.Csv.MetaData.CsvRelation { CsvFile = "activitycategories.csv", Column = "ActivityCategoryId" } }
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "StageId", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.Int,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.LocationId, 
                                          cultures), 
                           Relations = new[] { new Jalbeno.Framework.Csv.MetaData.CsvRelation { CsvFile = "stages.csv", Column = "StageId" } }
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "ProductionId", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.Int,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ProductionId, 
                                          cultures), 
                           Relations = new[] { new Jalbeno.Framework.Csv.MetaData.CsvRelation { CsvFile = "productions.csv", Column = "ProductionId" } }
                         },
                       ExportHelper.CreateDateCsvColumn<ts_DataActivity>("Date", a => a.Date, cultures),
                       ExportHelper.CreateTimeCsvColumn<ts_DataActivity>("StartTime", a => a.Start, cultures),
                       ExportHelper.CreateTimeCsvColumn<ts_DataActivity>("EndTime", a => a.End, cultures),
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "PrintStartTime", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.Boolean,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PrintStartTime, 
                                          cultures), 
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "PrintEndTime", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.Boolean,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PrintEndTime, 
                                          cultures)
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "InternalTitle", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.String,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.AlternativeTitle, 
                                          cultures)
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "AlternativeTitle", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.String
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "Writer", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.String
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "ActivityStatusId", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.CreateEnumDataType<ts_AuffStatus>(cultures), 
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ActivityStatus, 
                                          cultures),
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "PriceGroupId", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.Int,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PriceCategoryId, 
                                          cultures),
                           Relations = new[] { new Jalbeno.Framework.Csv.MetaData.CsvRelation { CsvFile = "pricegroups.csv", Column = "PriceGroupId" } }
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "PublishInWeb", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.Boolean,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PublishWeb, 
                                          cultures)
                         },
                       ExportHelper.CreateDateCsvColumn<ts_DataActivity>("StartWebPublishingOn", a => a.StartWeb, cultures),
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "PublishInSale", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.Boolean,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PublishVK, 
                                          cultures)
                         },
                       ExportHelper.CreateDateCsvColumn<ts_DataActivity>("StartSalePublishingOn", a => a.StartVK, cultures),
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "SaleStateId", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.Int,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.SaleStateId, 
                                          cultures), 
                           Relations = new[] { new Jalbeno.Framework.Csv.MetaData.CsvRelation { CsvFile = "salestates.csv", Column = "SaleStateId" } }
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "ExternalActivityId", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.String,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ExterneSpielplanID, 
                                          cultures)
                         },
                       ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "ChangeNote", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.String,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityDetails>(a => a.PublicChangeNote, 
                                          cultures),
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "Note", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.String,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.BemerkungOnly, 
                                          cultures),
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "CostUnitId", 
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.String,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.CostUnit, 
                                          cultures),
                         },
                       new Jalbeno.Framework.Csv.MetaData.CsvColumn
                         {
                           Name = "ParentActivityId",
                           DataType = Jalbeno.Framework.Csv.MetaData.CsvDataType.Int,
                           LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ParentActivity,
                                          cultures),
                           Relations = new[] { new Jalbeno.Framework.Csv.MetaData.CsvRelation { CsvFile = FileName, Column = IdentityColumnName } }
                         }
                     }
        };
    }
  }
}
