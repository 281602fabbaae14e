/*
 * Builds the CSV export of seating plans. One method turns each seating plan record into six
 * column values. The other supplies the matching column metadata, including data types, localized
 * labels and a relation from the stage column to the stages file. Both arrays list the same
 * headers in the same order. The seating plan price category builder points its plan id relation
 * at this file's name constant.
 */
using System;
using System.Globalization;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_1
{
   public class SeatingPlansDataBuilder : CsvDataBuilder<ts_DataSeatingPlan>, ICsvMetaDataProvider
    {
        #region Members and Overrides

        public const string FileName = "seatingplans.csv";
        /// <summary>
        /// This key is the column that the price category file's relation targets, though that
        /// relation spells the column name as a literal rather than using this constant.
        /// </summary>
        public const string IdentityColumnName = "SeatingPlanId";

        /// <summary>
        /// Values are adapted before writing. Name passes through ConvertLineBreaks. The source
        /// LocationId is written under the StageId header. IsInactive is turned into a string by
        /// ConvertBoolToString, even though the metadata types that column as Boolean.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSeatingPlan, object>>[] InitializeFunctions()
        {
            return new[]
                {
                    new Tuple<string, Func<ts_DataSeatingPlan, object>>(IdentityColumnName, data => data.SeatingPlanId),
                    new Tuple<string, Func<ts_DataSeatingPlan, object>>("Name", data =>  data.Name.ConvertLineBreaks()),
                    new Tuple<string, Func<ts_DataSeatingPlan, object>>("StageId", data =>  data.LocationId),
                    new Tuple<string, Func<ts_DataSeatingPlan, object>>("OrderNo", data =>  data.OrderNo),
                    new Tuple<string, Func<ts_DataSeatingPlan, object>>("IsInactive", data =>  data.IsInactive.ConvertBoolToString()),
                    new Tuple<string, Func<ts_DataSeatingPlan, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified))
                };
        }

        #endregion Members and Overrides

        #region ICsvMetaDataProvider Members

        /// <summary>
        /// The file-level localized names come from the type ts_DataSeatingPlan_C, while column
        /// labels come from properties of ts_DataSeatingPlan. The StageId label is taken from
        /// LocationId, which mirrors the value mapping. DisplayFormat names only the Name column,
        /// so a plan is shown by its name. The stages file is referenced by a literal rather than
        /// by a constant.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var result = new CsvFile
                {
                    Name = FileName,
                    LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeatingPlan_C), cultures),
                    DisplayFormat = "Name",
                    Columns = new[] {
                    new CsvColumn { Name = IdentityColumnName, DataType = CsvDataType.Int },
                    new CsvColumn { Name = "Name", DataType = CsvDataType.String, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.Name, cultures) },
                    new CsvColumn { Name = "StageId", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.LocationId, cultures), Relations = new CsvRelation[] {new CsvRelation { CsvFile = "stages.csv", Column = "StageId" } } },
                    new CsvColumn { Name = "OrderNo", DataType = CsvDataType.Int, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.OrderNo, cultures) },
                    new CsvColumn { Name = "IsInactive", DataType = CsvDataType.Boolean, LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.IsInactive, cultures) },
                    ExportHelper.CreateLastModifiedOnCsvColumn(cultures)
                }
                };

            return result;
        }

        #endregion

    }
}
