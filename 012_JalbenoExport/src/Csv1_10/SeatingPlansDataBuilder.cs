/*
 * Turns seating-plan records into rows of seatingplans.csv and describes that file.
 * InitializeFunctions pairs each column name with a function that reads the column's value from
 * one record. GetMetaData describes the same columns with data types, captions localized into the
 * requested cultures, and a link from StageId to the stage file. Both lists share the FileName and
 * IdentityColumnName constants. A column that is added, renamed or dropped in one list has to be
 * changed in the other as well, or the data and its description will disagree.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_10
{
    // ts_DataSeatingPlan|SeatingPlanId
    public class SeatingPlansDataBuilder : CsvDataBuilder<ts_DataSeatingPlan>, ICsvMetaDataProvider
    {
        /// <summary>
        /// Used as the CsvFile name in GetMetaData, so changing it renames the file the metadata
        /// describes.
        /// </summary>
        public const string FileName = "seatingplans.csv";
        /// <summary>
        /// Header of the first column in both lists: the data side fills it from SeatingPlanId, and
        /// the metadata side types it as Int.
        /// </summary>
        public const string IdentityColumnName = "SeatingPlanId";

        #region CsvDataBuilder

        /// <summary>
        /// Columns come out as SeatingPlanId, Name, StageId, OrderNo, IsInactive, LastModifiedOn,
        /// LastModifiedBy, the same sequence GetMetaData declares. StageId is filled from
        /// LocationId, and StageDataBuilder fills its own StageId from LocationId too, which is
        /// what lets a seating-plan row point at a stage row. Name, IsInactive, LastModified and
        /// UserModified go through ExportHelper conversions, while the ids and OrderNo are returned
        /// as they are, boxed to Object.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSeatingPlan, Object>>[] InitializeFunctions()
        {
            // Each call builds a new array, and every lambda reads only the record it is given, so
            // no state carries over from one row to the next.
            return new Tuple<string, Func<ts_DataSeatingPlan, Object>>[]
                {
                    new Tuple<string, Func<ts_DataSeatingPlan, Object>>(IdentityColumnName, data => data.SeatingPlanId),
                    new Tuple<string, Func<ts_DataSeatingPlan, Object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                    new Tuple<string, Func<ts_DataSeatingPlan, Object>>("StageId", data => data.LocationId),
                    new Tuple<string, Func<ts_DataSeatingPlan, Object>>("OrderNo", data => data.OrderNo),
                    new Tuple<string, Func<ts_DataSeatingPlan, Object>>("IsInactive", data => ExportHelper.ConvertBoolToString(data.IsInactive)),
                    new Tuple<string, Func<ts_DataSeatingPlan, Object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                    new Tuple<string, Func<ts_DataSeatingPlan, Object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                };
        }

        #endregion

        /// <summary>
        /// Because cultures is a params array, callers may pass none, one or several cultures. The
        /// same array is handed to every localized-name helper and to both last-modified column
        /// helpers.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            var metaData = new CsvFile
                            {
                                Name = FileName,
                                DisplayFormat = "Name",
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeatingPlan_C), cultures),
                                Columns = new[]
                                        {
                                            new CsvColumn
                                                {
                                                    // Unlike every other column built here, the identity
                                                    // column gets no LocalizedNames.
                                                    Name = IdentityColumnName,
                                                    DataType = CsvDataType.Int
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "Name",
                                                    DataType = CsvDataType.String,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.Name, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "StageId",
                                                    DataType = CsvDataType.Int,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.LocationId, cultures),
                                                    Relations = new[]
                                                                {
                                                                    new CsvRelation
                                                                        {
                                                                            // Both strings are literals that must equal
                                                                            // StageDataBuilder.FileName and
                                                                            // StageDataBuilder.IdentityColumnName. Renaming
                                                                            // either one there breaks this relation without any
                                                                            // compiler error.
                                                                            CsvFile = "stages.csv",
                                                                            Column = "StageId"
                                                                        }
                                                                }
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "OrderNo",
                                                    DataType = CsvDataType.Int,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.OrderNo, cultures)
                                                },
                                            new CsvColumn
                                                {
                                                    Name = "IsInactive",
                                                    DataType = CsvDataType.Boolean,
                                                    LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatingPlan>(a => a.IsInactive, cultures)
                                                },
                                            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                                            ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                                        }
                            };
            // Each call returns a new CsvFile built for the cultures it was given.
            return metaData;
        }
    }
}
