// ReSharper disable All
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv1_9
{
    /// <summary>
    /// Exportimplementierung für Spielpläne (Tabellenname: seatingplans)
    /// </summary>
    public class SeatingPlansDataBuilder : CsvDataBuilder<ts_DataSeatingPlan>, ICsvMetaDataProvider
    {
        /// <summary>
        /// SeatingGroupsDataBuilder and SeatingPlanPriceCategoryDataBuilder use this constant as
        /// the target file of their SeatingPlanId relations, so changing it changes those links
        /// too.
        /// </summary>
        public const string FileName = "seatingplans.csv";
        /// <summary>
        /// Other builders also use this as the target column of their SeatingPlanId relations, in
        /// addition to its role here as the key column header.
        /// </summary>
        public const string IdentityColumnName = "SeatingPlanId";

        /// <summary>
        /// Seven tuples pair a header with a delegate reading one ts_DataSeatingPlan, in the same
        /// order as the columns in GetMetaData. The column headed StageId reads LocationId, and
        /// IsInactive is turned into text by ConvertBoolToString.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSeatingPlan, object>>[] InitializeFunctions()
        {
            // Name passes through ConvertLineBreaks, and the modification date through
            // GetInvariantLongDate. SeatingPlanId, LocationId and OrderNo are returned boxed as
            // read.
            return new[]
            {  
                new Tuple<string, Func<ts_DataSeatingPlan, object>>(IdentityColumnName, data => data.SeatingPlanId),
                // WICHTIG: . Bei den Methoden und den Properties auf die richtige groß bzw. Kleinschreibung achten. 
                // Der Export ist Case sensitiver als der übrige Code.
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("Name", data => data.Name.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("StageId", data => data.LocationId),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("OrderNo", data => data.OrderNo),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("IsInactive", data => data.IsInactive.ConvertBoolToString()),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                new Tuple<string, Func<ts_DataSeatingPlan, object>>("LastModifiedBy", data => data.UserModified.GetUserName())
                        
            };
        }

        /// <summary>
        /// Describes seatingplans.csv with localized names for each given culture. The file-level
        /// names come from the type ts_DataSeatingPlan_C, and the column names come from properties
        /// of ts_DataSeatingPlan. For StageId, the column names are taken from LocationId.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // DisplayFormat names the Name column. StageId links to stages.csv through literal
            // strings rather than constants. IsInactive is the only column in these builders
            // declared as CsvDataType.Boolean.
            var csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeatingPlan_C), cultures),
                Columns = new[]
                        {
                            new CsvColumn
                            {
                                // The key column carries only a name and a data type.
                                Name = IdentityColumnName,
                                DataType = CsvDataType.Int,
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
                                                new CsvRelation { CsvFile = "stages.csv", Column = "StageId" }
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

            // Each call builds and returns a new CsvFile, with nothing kept between calls.
            return csvFile;
        }
    }
}
