/*
 * Describes the CSV export of seating plans. InitializeFunctions maps each ts_DataSeatingPlan row
 * to six column values. GetMetaData declares the same six columns with their data types, localized
 * names and, for StageId, a relation to stages.csv. Column names must agree between the two lists,
 * and several use nameof so they follow the property names.
 */
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using System.Linq.Expressions;

namespace Jalbeno.Export.Csv2_0 {
    public class SeatingPlansDataBuilder : CsvDataBuilder<ts_DataSeatingPlan>, ICsvMetaDataProvider {
        public const string FileName = "seatingplans.csv";
        /// <summary>
        /// SeatingPlanPriceCategoryDataBuilder uses this as the target column of its SeatingPlanId
        /// relation, so changing it changes that relation too.
        /// </summary>
        public const string IdentityColumnName = "SeatingPlanId";

        protected override Tuple<string, Func<ts_DataSeatingPlan, object>>[] InitializeFunctions()
        {
            // The StageId column takes its value from LocationId. Name passes through
            // ConvertLineBreaks and IsInactive through ConvertBoolToString, so the written text is
            // whatever those helpers return rather than the raw property.
            return new Tuple<string, Func<ts_DataSeatingPlan, object>>[] {
                new Tuple<string, Func<ts_DataSeatingPlan, object>>(IdentityColumnName, x => x.SeatingPlanId),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("Name", data => data.Name.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("StageId", data => data.LocationId),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("OrderNo", data => data.OrderNo),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("IsInactive", data => data.IsInactive.ConvertBoolToString()),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
            };
        }



        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {            
            // Here DisplayFormat names a single column. The file's localized names come from the
            // ts_DataSeatingPlan_C type, not from ts_DataSeatingPlan.
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeatingPlan_C), cultures),
                Columns = new[]
                {
                    new CsvColumn
                    {
                        Name = IdentityColumnName,
                        DataType = CsvDataType.Int,
                    },
                    new CsvColumn
                    {
                        Name = nameof(ts_DataSeatingPlan.Name),
                        DataType = CsvDataType.String,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.Name, cultures),
                    },
                    new CsvColumn
                    {
                        Name = "StageId",
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.LocationId, cultures),
                        Relations = new[]
                        {
                            new CsvRelation {CsvFile = "stages.csv", Column = "StageId"},
                        }
                    },
                    new CsvColumn
                    {
                        Name = nameof(ts_DataSeatingPlan.OrderNo),
                        DataType = CsvDataType.Int,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.OrderNo, cultures),
                    },
                    new CsvColumn
                    {
                        Name = nameof(ts_DataSeatingPlan.IsInactive),
                        DataType = CsvDataType.Boolean,
                        LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.IsInactive, cultures),
                    },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                }
            };
        }
    }
}
