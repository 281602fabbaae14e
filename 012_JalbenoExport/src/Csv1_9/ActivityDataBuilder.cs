/*
 * Turns activity records into rows of activities.csv and describes its columns, including which
 * columns refer to rows in other exported files. InitializeFunctions flattens each record into 23
 * values, reaching into status, details and cost unit, and substitutes an empty string where
 * details or cost unit are null. GetMetaData lists the same 23 columns in the same order, giving
 * each a type, per-culture names and, for id columns, the target file and column. The two lists
 * are matched by name and position, so both must change together.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_9
{
    /// <summary>
    /// Several column names differ from the properties they read: StageId comes from LocationId,
    /// PriceGroupId from PriceCategoryId, PublishInSale from PublishVK and ExternalActivityId from
    /// ExterneSpielplanID.
    /// </summary>
    public class ActivityDataBuilder : CsvDataBuilder<ts_DataActivity>, ICsvMetaDataProvider
    {
        //muss so bleiben wegen Abwärtskompatibilität
        public const string FileName = "activities.csv";
        /// <summary>
        /// Used as the first column in both the value list and the metadata, so both stay in step
        /// when it is renamed.
        /// </summary>
        public const string IdentityColumnName = "ActivityId";

        /// <summary>
        /// Text columns AlternativeTitle and ChangeNote go through ConvertLineBreaks, while Note is
        /// written from BemerkungOnly as it is. ChangeNote needs its null check because the text
        /// lives on AuffDetails; a record without details gives an empty string instead of reading
        /// through null. CostUnitId works the same way: with no cost unit it is empty, otherwise
        /// the id is written as text, e.g. id 42 becomes "42", matching the String type declared
        /// for it. LastModifiedOn reads LastModifiedOnWholeActivity rather than a plain
        /// last-modified field.
        /// </summary>
        protected override Tuple<string, Func<ts_DataActivity, object>>[] InitializeFunctions()
        {
            // The order of these 23 entries is the column order of the file and matches Columns in
            // GetMetaData entry by entry.
            return new[]
            {
                Tuple.Create<string, Func<ts_DataActivity, object>>(IdentityColumnName, data => data.ActivityId),
                Tuple.Create<string, Func<ts_DataActivity, object>>("ActivityCategoryId", data => data.ActivityTypeId),
                Tuple.Create<string, Func<ts_DataActivity, object>>("StageId", data => data.LocationId),
                Tuple.Create<string, Func<ts_DataActivity, object>>("ProductionId", data => data.ProductionId),
                Tuple.Create<string, Func<ts_DataActivity, object>>("Date", data => data.Date.GetInvariantLongDate()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("StartTime", data => data.Start.GetTime()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("EndTime", data => data.End.GetTime()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("PrintStartTime", data => data.PrintStart.ConvertBoolToString()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("PrintEndTime", data => data.PrintEnd.ConvertBoolToString()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("AlternativeTitle", data => data.AlternativeTitle.ConvertLineBreaks()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("PlanningStateId", data => data.ActivityStatus.Status.GetVal()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("PriceGroupId", data => data.PriceCategoryId),
                Tuple.Create<string, Func<ts_DataActivity, object>>("PublishInWeb", data => data.PublishWeb.ConvertBoolToString()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("StartWebPublishingOn", data => data.StartWeb.GetInvariantLongDate()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("PublishInSale", data => data.PublishVK.ConvertBoolToString()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("StartSalePublishingOn", data => data.StartVK.GetInvariantLongDate()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("SaleStateId", data => data.SaleStateId.GetStringValue()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("ExternalActivityId", data => data.ExterneSpielplanID),
                Tuple.Create<string, Func<ts_DataActivity, object>>("LastModifiedOn", data => data.LastModifiedOnWholeActivity.GetInvariantLongDate()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("LastModifiedBy", data => data.UserModified.GetUserName()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("ChangeNote", data => data.AuffDetails == null ? string.Empty : data.AuffDetails.PublicChangeNote.ConvertLineBreaks()),
                Tuple.Create<string, Func<ts_DataActivity, object>>("Note", data => data.BemerkungOnly),
                Tuple.Create<string, Func<ts_DataActivity, object>>("CostUnitId", data => data.CostUnit != null ? data.CostUnit.CostUnitId.ToString() : string.Empty)
            };
        }


        /// <summary>
        /// DisplayFormat is a template of bracketed column names, so Date, StartTime,
        /// ActivityCategoryId and StageId must remain names in Columns. The file's localized names
        /// are taken from the ActivityId property, the same source as the identity column.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "[Date] [StartTime] [ActivityCategoryId] [StageId]",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ActivityId, cultures)
            };

            // Relations mark id columns as references into other exported files.
            // ActivityCategoryId uses ActivityCategoryDataBuilder's constants, so a rename there
            // carries over. The stage, production, price group and sale state targets are literal
            // file and column names that must match what those files actually use. ChangeNote
            // takes its localized names from ts_DataActivityDetails because its value comes from
            // the details object, not from the activity. Date and time columns are built by
            // helpers from the property they describe.
            csvFile.Columns = new[]
            {
                new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ActivityId, cultures)},
                new CsvColumn { Name = "ActivityCategoryId", DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ActivityTypeId, cultures),
                    Relations = new []
                    {
                        new CsvRelation { CsvFile = ActivityCategoryDataBuilder.FileName, Column = ActivityCategoryDataBuilder.IdentityColumnName },
                    }
                },
                new CsvColumn { Name = "StageId", DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.LocationId, cultures),
                    Relations = new []
                    {
                        new CsvRelation { CsvFile = "stages.csv", Column = "StageId" },
                    }
                },
                new CsvColumn { Name = "ProductionId", DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ProductionId, cultures),
                    Relations = new []
                    {
                        new CsvRelation { CsvFile = "productions.csv", Column = "ProductionId" },
                    }
                },
                ExportHelper.CreateDateCsvColumn<ts_DataActivity>("Date", a => a.Date, cultures),
                ExportHelper.CreateTimeCsvColumn<ts_DataActivity>("StartTime", a => a.Start, cultures),
                ExportHelper.CreateTimeCsvColumn<ts_DataActivity>("EndTime", a => a.End, cultures),
                new CsvColumn { Name = "PrintStartTime", DataType = CsvDataType.Boolean,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PrintStartTime, cultures) },
                new CsvColumn { Name = "PrintEndTime", DataType = CsvDataType.Boolean,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PrintEndTime, cultures) },
                new CsvColumn { Name = "AlternativeTitle", DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.AlternativeTitle, cultures) },
                new CsvColumn { Name = "PlanningStateId", DataType = CsvDataType.CreateEnumDataType<ts_AuffStatus>(cultures),
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ActivityStatus, cultures) },
                new CsvColumn { Name = "PriceGroupId", DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PriceCategoryId, cultures),
                    Relations = new []
                    {
                        new CsvRelation { CsvFile = "pricegroups.csv", Column = "PriceGroupId" },
                    }
                },
                new CsvColumn { Name = "PublishInWeb", DataType = CsvDataType.Boolean,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PublishWeb, cultures) },
                ExportHelper.CreateDateCsvColumn<ts_DataActivity>("StartWebPublishingOn", a => a.StartWeb, cultures),
                new CsvColumn { Name = "PublishInSale", DataType = CsvDataType.Boolean,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.PublishVK, cultures) },
                ExportHelper.CreateDateCsvColumn<ts_DataActivity>("StartSalePublishingOn", a => a.StartVK, cultures),
                new CsvColumn { Name = "SaleStateId", DataType = CsvDataType.Int,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.SaleStateId, cultures),
                    Relations = new []
                    {
                        new CsvRelation { CsvFile = "salestates.csv", Column = "SaleStateId" },
                    }
                },
                new CsvColumn { Name = "ExternalActivityId", DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.ExterneSpielplanID, cultures) },
                ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                ExportHelper.CreateLastModifiedByCsvColumn(cultures),
                new CsvColumn { Name = "ChangeNote", DataType = CsvDataType.String,
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivityDetails>(a => a.PublicChangeNote, cultures) },
                new CsvColumn { Name = "Note", DataType = CsvDataType.String,
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.BemerkungOnly, cultures) },
                new CsvColumn { Name = "CostUnitId", DataType = CsvDataType.String,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataActivity>(a => a.CostUnit, cultures) },
            };

            // The returned description has Columns filled in, in the same order as the values
            // written for each row.
            return csvFile;
        }
    }
}
