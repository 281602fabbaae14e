/*
 * Exports seating groups to seatinggroups.csv, mapping each ts_DataSeatGroup to its id, name,
 * seating plan, order number and change date. GetMetaData describes these five columns in the same
 * order and types the numeric ones as Int. It also links SeatingPlanId to the identity column of
 * the file written by SeatingPlansDataBuilder.
 */
using System;
using System.Globalization;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Export.Csv;
using Jalbeno.Framework.Csv.MetaData;

namespace Jalbeno.Export.Csv2_0
{
    public class SeatingGroupsDataBuilder : CsvDataBuilder<ts_DataSeatGroup>,ICsvMetaDataProvider
    {
        public const string FileName = "seatinggroups.csv";
        /// <summary>
        /// This constant is public so that other builders can refer to seating groups in their
        /// relations.
        /// </summary>
        public const string IdentityColumnName = "SeatingGroupId";

        #region Overrides of ExportDataBuilder<SeatingGroups>

        /// <summary>
        /// Only Name is passed through ConvertLineBreaks. SeatingPlanId and OrderNo are exported as
        /// raw values, and LastModified goes through GetInvariantLongDate.
        /// </summary>
        protected override Tuple<string, Func<ts_DataSeatGroup, object>>[] InitializeFunctions()
        {
            return new[]
                   {
                       Tuple.Create<string, Func<ts_DataSeatGroup, object>>(IdentityColumnName,data=>data.SeatingGroupId),
                       Tuple.Create<string, Func<ts_DataSeatGroup, object>>("Name",data=>ExportHelper.ConvertLineBreaks(data.Name)),
                       Tuple.Create<string, Func<ts_DataSeatGroup, object>>("SeatingPlanId",data=>data.SeatingPlanId),
                       Tuple.Create<string, Func<ts_DataSeatGroup, object>>("OrderNo",data=>data.OrderNo),
                       Tuple.Create<string, Func<ts_DataSeatGroup, object>>("LastModifiedOn",data=>ExportHelper.GetInvariantLongDate(data.LastModified))
                   };
        }

        #endregion

        #region Implementation of ICsvMetaDataProvider

        /// <summary>
        /// DisplayFormat refers to the Name column, and the file's localized names come from the
        /// ts_DataSeatGroup_C type.
        /// </summary>
        public CsvFile GetMetaData(params CultureInfo[] cultures)
        {
            // OrderNo is a plain Int column with no relation. The relation on SeatingPlanId takes
            // its file and column names from the SeatingPlansDataBuilder constants.
            var result = new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeatGroup_C), cultures),
                Columns =
                    new[]
                    {
                        new CsvColumn{Name=IdentityColumnName, DataType=CsvDataType.Int},
                        new CsvColumn{Name="Name", DataType = CsvDataType.String,
                                      LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatGroup>(a=>a.Name,cultures)},
                        new CsvColumn{ Name="SeatingPlanId", DataType = CsvDataType.Int,
                                      LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatGroup>(a=>a.SeatingPlanId,cultures),
                                      Relations = new[]{new CsvRelation{CsvFile = SeatingPlansDataBuilder.FileName,Column = SeatingPlansDataBuilder.IdentityColumnName}}},
                        new CsvColumn{Name="OrderNo", DataType = CsvDataType.Int,
                                      LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatGroup>(a=>a.OrderNo,cultures)},
                        ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
                    }
            };
            return result;
        }

        #endregion
    }
}
