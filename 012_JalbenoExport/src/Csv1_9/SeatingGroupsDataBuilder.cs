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
    /// Exportimplementierung für Platzgruppen (Tabellenname: seatinggroups)
    /// </summary>
    public class SeatingGroupsDataBuilder : CsvDataBuilder<ts_DataSeatGroup>, ICsvMetaDataProvider
    {
        /// <summary>
        /// File name reported as CsvFile.Name in GetMetaData for the seat group table.
        /// </summary>
        public const string FileName = "seatinggroups.csv";
        /// <summary>
        /// Key column header, shared by the first tuple in InitializeFunctions and the first column
        /// in GetMetaData.
        /// </summary>
        public const string IdentityColumnName = "SeatingGroupId";

        /// <summary>
        /// Six tuples pair a header with a delegate reading one ts_DataSeatGroup, in the same order
        /// as the columns in GetMetaData. Each header here matches the property it reads. The
        /// exception is the last two, which read LastModified and UserModified.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSeatGroup, object>>[] InitializeFunctions()
        {
            // Only Name is passed through ConvertLineBreaks. SeatingGroupId, SeatingPlanId and
            // OrderNo are returned boxed as read.
            return new[]
            {  
                new Tuple<string, Func<ts_DataSeatGroup, object>>(IdentityColumnName, data => data.SeatingGroupId),
                // WICHTIG: . Bei den Methoden und den Properties auf die richtige groß bzw. Kleinschreibung achten. 
                // Der Export ist Case sensitiver als der übrige Code.
                new Tuple<string, Func<ts_DataSeatGroup, object>>("Name", data => data.Name.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataSeatGroup, object>>("SeatingPlanId", data => data.SeatingPlanId),
                new Tuple<string, Func<ts_DataSeatGroup, object>>("OrderNo", data => data.OrderNo),
                new Tuple<string, Func<ts_DataSeatGroup, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                new Tuple<string, Func<ts_DataSeatGroup, object>>("LastModifiedBy", data => data.UserModified.GetUserName())
                        
            };
        }

        /// <summary>
        /// Describes seatinggroups.csv with localized names for each given culture. The file-level
        /// names come from ts_DataSeatGroup_C, and the column names come from properties of
        /// ts_DataSeatGroup.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // The SeatingPlanId relation takes its file and column from SeatingPlansDataBuilder's
            // constants, so renaming those constants changes this link as well.
            var csvFile = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeatGroup_C), cultures),
                Columns = new[]
                        {
                            new CsvColumn
                            {
                                // Like the other builders here, the identity column is declared
                                // without localized names or relations.
                                Name = IdentityColumnName,
                                DataType = CsvDataType.Int,
                            },

                            new CsvColumn
                            {
                                Name = "Name",
                                DataType = CsvDataType.String,
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatGroup>(a => a.Name, cultures)
                            },

                            new CsvColumn
                            {
                                Name = "SeatingPlanId",
                                DataType = CsvDataType.Int,
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatGroup>(a => a.SeatingPlanId, cultures),
                                Relations = new[]
                                            {
                                                new CsvRelation { CsvFile = SeatingPlansDataBuilder.FileName, Column = SeatingPlansDataBuilder.IdentityColumnName }
                                            }
                            },

                            new CsvColumn
                            {
                                Name = "OrderNo",
                                DataType = CsvDataType.Int,
                                LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatGroup>(a => a.OrderNo, cultures)
                            },

                            ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                            ExportHelper.CreateLastModifiedByCsvColumn(cultures)
                        }
            };

            // Each call returns a freshly built CsvFile.
            return csvFile;
        }
    }
}
