/*
 * Exports seating groups. InitializeFunctions turns each ts_DataSeatGroup into a row with its id,
 * name, seating plan id, order number and modification date. GetMetaData describes the same five
 * columns in the same order, with data types and captions for the given cultures. The
 * SeatingPlanId column is declared as a relation to the SeatingPlanId column of seatingplans.csv,
 * written as literal names rather than through constants.
 */
namespace Jalbeno.Export.Csv2_1
{
    using System;
    using Jalbeno.Core.Export;
    using Jalbeno.DataClasses.Dispo.Ticketing;
    using Jalbeno.Export.Csv;
    using Jalbeno.Framework.Csv.MetaData;

    /// <summary>
    /// Baut nach der Dialogübergreifenden Export-Konzeption 3.0.0 Export-Daten für die Sitzgruppen.
    /// </summary>
    public class SeatingGroupsDataBuilder : CsvDataBuilder<ts_DataSeatGroup>, ICsvMetaDataProvider
    {
        public const string FileName = "seatinggroups.csv";
        public const string IdentityColumnName = "SeatingGroupId";

        protected override Tuple<string, Func<ts_DataSeatGroup, object>>[] InitializeFunctions()
        {
            // Only Name passes through ConvertLineBreaks. The ids and OrderNo are passed as they
            // are, and LastModifiedOn goes through ExportHelper.GetInvariantLongDate.
            return new[]
					{
						new Tuple<string, Func<ts_DataSeatGroup, object>>(IdentityColumnName, data => data.SeatingGroupId),
						new Tuple<string, Func<ts_DataSeatGroup, object>>("Name", data => data.Name.ConvertLineBreaks()),
						new Tuple<string, Func<ts_DataSeatGroup, object>>("SeatingPlanId", data => data.SeatingPlanId),
						new Tuple<string, Func<ts_DataSeatGroup, object>>("OrderNo", data => data.OrderNo),
						new Tuple<string, Func<ts_DataSeatGroup, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
					};
        }

        public CsvFile GetMetaData(params System.Globalization.CultureInfo[] cultures)
        {
            return new CsvFile
            {
                Name = FileName,
                DisplayFormat = "Name",
                LocalizedNames = ExportHelper.CreateLocalizedNamesForType(typeof(ts_DataSeatGroup_C), cultures),
                Columns = new[]
					{
						new CsvColumn
						{
							// The key column has no localized names. FileName and
							// IdentityColumnName are public constants, so relations from other
							// builders can name this file and its key without repeating the
							// strings.
							Name = IdentityColumnName,
							DataType = CsvDataType.Int,
						},
						new CsvColumn
						{
							Name = "Name",
							DataType = CsvDataType.String,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatGroup>(a => a.Name, cultures),
						},
						new CsvColumn
						{
							Name = "SeatingPlanId",
							DataType = CsvDataType.Int,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatGroup>(a => a.SeatingPlanId, cultures),
							Relations = new[] { new CsvRelation { CsvFile = "seatingplans.csv", Column = "SeatingPlanId", }, }
						},
						new CsvColumn
						{
							Name = "OrderNo",
							DataType = CsvDataType.Int,
							LocalizedNames = ExportHelper.CreateLocalizedNamesForProperty<ts_DataSeatGroup>(a => a.OrderNo, cultures),
						},
						ExportHelper.CreateLastModifiedOnCsvColumn(cultures),
					}
            };
        }
    }
}
